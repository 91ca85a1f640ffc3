using System;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;

namespace Fenrevel.Wpf.Behaviors
{
    public static class BehaviorExtensions
    {
        /// <summary>
        /// Attaches a behavior made by create when attach is true and none of type T is attached
        /// yet; detaches every behavior of type T when attach is false.
        /// </summary>
        public static void SetBehavior<T>(this DependencyObject element, bool attach, Func<T> create) where T : Behavior
        {
            var behaviors = Interaction.GetBehaviors(element);
            var attached = behaviors.OfType<T>().ToList();
            if (attach)
            {
                if (attached.Count == 0)
                {
                    behaviors.Add(create());
                }
            }
            else
            {
                attached.ForEach(b => behaviors.Remove(b));
            }
        }
    }
}
