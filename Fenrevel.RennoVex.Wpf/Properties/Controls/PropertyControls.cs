/*
 * Chooses a control type for each item from a map keyed by the item's exact runtime type, so
 * subclasses do not match their base type's entry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Fenrevel.RennoVex.Wpf.Properties.Controls
{
    public sealed class PropertyControls : DataTemplateSelector
    {
        private readonly Dictionary<Type, Type> _controlTypes = new Dictionary<Type, Type>();


        public void Add<TViewModel, TControl>() => Add(typeof(TViewModel), typeof(TControl));

        /// <summary>
        /// Adding the same view model type twice throws, because Dictionary.Add rejects duplicate
        /// keys.
        /// </summary>
        public void Add(Type viewModel, Type control) => _controlTypes.Add(viewModel, control);

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Null items are looked up under Type.Missing's type, and that type is also the
            // fallback key for unmapped items; if neither is mapped, the base selector decides.
            var type = (_controlTypes.GetValueOrDefault((item ?? Type.Missing).GetType())
                        ?? _controlTypes.GetValueOrDefault(Type.Missing.GetType()));
            if (type != null)
            {
                return new DataTemplate { VisualTree = new FrameworkElementFactory(type) };
            }
            return base.SelectTemplate(item, container);
        }
    }
}
