/*
 * Attached properties that lock a docking layout, mark a floating window as holding only one pane,
 * and switch two behaviours on or off. IsLayoutLocked is pushed onto every layout content when it
 * changes, and again after each layout change. IsOnlyPane is a plain flag with no callback, and
 * TrackIsOnlyPane writes it. TrackIsOnlyPane and ResizeLayoutLock only attach or remove a
 * behaviour.
 */
using System.Windows;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using Fenrevel.Wpf.Behaviors;
using Fenrevel.RennoVex.Wpf.Behaviors;

namespace Fenrevel.RennoVex.Wpf
{
    public static class DockingManagerProperties
    {
        //
        // IsLayoutLocked
        //

        public static readonly DependencyProperty IsLayoutLockedProperty = DependencyProperty.RegisterAttached(
            "IsLayoutLocked",
            typeof(bool),
            typeof(DockingManagerProperties),
            new PropertyMetadata(false, OnIsLayoutLockedChanged));

        public static void SetIsLayoutLocked(this DockingManager element, bool value)
        {
            element.SetValue(IsLayoutLockedProperty, value);
        }

        public static bool GetIsLayoutLocked(this DockingManager element)
        {
            return (bool) element.GetValue(IsLayoutLockedProperty);
        }

        private static void OnIsLayoutLockedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Because of this cast, IsLayoutLocked may only be set on a DockingManager; any other
            // target throws InvalidCastException here.
            var dockingManager = (DockingManager) d;
            SetIsLayoutLockedOnChildren(dockingManager);
            // Applying the lock again on LayoutChanged means content that is added, loaded or
            // moved later also picks up the lock.
            dockingManager.LayoutChanged += (sender, e2) => SetIsLayoutLockedOnChildren(dockingManager);
        }

        private static void SetIsLayoutLockedOnChildren(DockingManager dockingManager)
        {
            // The value is read back from the manager rather than passed in, so the LayoutChanged
            // handler applies whatever the setting is at that moment.
            bool isLocked = dockingManager.GetIsLayoutLocked();

            dockingManager.GetContents().ForEach(c =>
            {
                c.CanClose = !isLocked;
                c.CanFloat = !isLocked;

                // Only anchorables have CanHide, so other content gets just the close and float
                // flags.
                if (c is LayoutAnchorable l)
                {
                    l.CanHide = !isLocked;
                }
            });
        }

        //
        // IsOnlyPane
        //

        public static readonly DependencyProperty IsOnlyPaneProperty = DependencyProperty.RegisterAttached(
            "IsOnlyPane",
            typeof(bool),
            typeof(DockingManagerProperties),
            new PropertyMetadata(false));

        /// <summary>
        /// Declared on DependencyObject rather than DockingManager, so it can be written onto
        /// floating window models.
        /// </summary>
        public static void SetIsOnlyPane(this DependencyObject element, bool value)
        {
            element.SetValue(IsOnlyPaneProperty, value);
        }

        public static bool GetIsOnlyPane(this DependencyObject element)
        {
            return (bool) element.GetValue(IsOnlyPaneProperty);
        }

        //
        // TrackIsOnlyPane
        //

        public static readonly DependencyProperty TrackIsOnlyPaneProperty = DependencyProperty.RegisterAttached(
            "TrackIsOnlyPane",
            typeof(bool),
            typeof(DockingManagerProperties),
            new PropertyMetadata(false, OnTrackIsOnlyPaneChanged));

        public static void SetTrackIsOnlyPane(DependencyObject d, bool value)
        {
            d.SetValue(TrackIsOnlyPaneProperty, value);
        }

        public static bool GetTrackIsOnlyPane(DependencyObject d)
        {
            return (bool) d.GetValue(TrackIsOnlyPaneProperty);
        }

        private static void OnTrackIsOnlyPaneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The new bool and a factory creating a fresh TrackIsOnlyPane are handed to
            // SetBehavior. The behaviour itself is what keeps IsOnlyPane up to date.
            d.SetBehavior<TrackIsOnlyPane>((bool) e.NewValue, () => new TrackIsOnlyPane());
        }

        //
        // ResizeLayoutLock
        //

        public static readonly DependencyProperty ResizeLayoutLockProperty = DependencyProperty.RegisterAttached(
            "ResizeLayoutLock",
            typeof(bool),
            typeof(DockingManagerProperties),
            new PropertyMetadata(false, OnResizeLayoutLockChanged));

        public static void SetResizeLayoutLock(DependencyObject d, bool value)
        {
            d.SetValue(ResizeLayoutLockProperty, value);
        }

        public static bool GetResizeLayoutLock(DependencyObject d)
        {
            return (bool) d.GetValue(ResizeLayoutLockProperty);
        }

        private static void OnResizeLayoutLockChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Same pattern as TrackIsOnlyPane: the flag and a factory for a new ResizeLayoutLock
            // behaviour are handed to SetBehavior.
            d.SetBehavior<ResizeLayoutLock>((bool) e.NewValue, () => new ResizeLayoutLock());
        }
    }
}
