using System;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// Fixed title; it never raises change notifications.
    /// </summary>
    internal sealed class PaneTitle : BindableBase, IPaneTitle
    {
        public PaneTitle(string title)
        {
            Title = title;
        }

        public string Title { get; }
    }

    internal sealed class PaneHideCancel : BindableBase, IPaneHideCancel
    {
        public PaneHideCancel(IPredicateCommand closeCommand)
        {
            Command = closeCommand;
        }

        public IPredicateCommand Command { get; }
    }

    /// <summary>
    /// Represents a pane instance.
    /// </summary>
    public sealed class Pane
    {
        /// <summary>
        /// The view is built on first access of View and then cached.
        /// </summary>
        private readonly Lazy<object> _view;

        /// <summary>
        /// createView is deferred, so a pane can be created and identified without building its
        /// view.
        /// </summary>
        public Pane(PaneId id, IPaneTitle title, IPaneHideCancel hideCancel, Func<object> createView)
        {
            Id = id;
            Title = title;
            HideCancel = hideCancel;
            _view = new Lazy<object>(createView);
        }

        /// <summary>
        /// Gets the pane Id.
        /// </summary>
        public PaneId Id { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public IPaneTitle Title { get; }

        /// <summary>
        /// Gets the close button state provider.
        /// </summary>
        public IPaneHideCancel HideCancel { get; }

        /// <summary>
        /// Gets the view.
        /// </summary>
        public object View => _view.Value;
    }
}
