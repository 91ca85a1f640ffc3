/*
 * Maps an item count to a visibility: a positive int shows the element, and anything else,
 * including null or a non-int value, collapses it. Inverse swaps the two results.
 */
using System;
using System.Globalization;
using System.Windows;
using Fenrevel.Wpf.ValueConverters;

namespace Fenrevel.RennoVex.Wpf
{
    public sealed class CollectionCountVisibilityConverter : ValueConverterBase
    {
        public bool Inverse { get; set; }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Inverse)
            {
                return value is int intValue && intValue > 0 ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
                return value is int intValue && intValue > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
