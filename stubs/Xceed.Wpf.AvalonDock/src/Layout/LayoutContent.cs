// Stands in for Xceed AvalonDock's layout contents (Xceed.Wpf.AvalonDock.Layout): LayoutContent
// and LayoutAnchorable. Only the members the project uses.
using System.ComponentModel;

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>
    /// A view placed in the layout, named by ContentId.
    /// </summary>
    public abstract class LayoutContent : LayoutElement
    {
        private string _title;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public object Content { get; set; }

        public string ContentId { get; set; }

        public bool CanClose { get; set; } = true;

        public bool CanFloat { get; set; } = true;
    }

    /// <summary>
    /// A content that can be hidden and shown again; a hidden one is not visible.
    /// </summary>
    public class LayoutAnchorable : LayoutContent
    {
        private bool _isHidden;

        /// <summary>
        /// Raised before hiding; a handler sets Cancel to keep the anchorable shown.
        /// </summary>
        public event CancelEventHandler Hiding;

        public bool CanHide { get; set; } = true;

        public bool IsHidden => _isHidden;

        public bool IsVisible => !_isHidden;

        public void Hide()
        {
            var args = new CancelEventArgs();
            Hiding?.Invoke(this, args);
            if (!args.Cancel)
            {
                SetIsHidden(true);
            }
        }

        public void Show()
        {
            SetIsHidden(false);
        }

        private void SetIsHidden(bool value)
        {
            _isHidden = value;
            RaisePropertyChanged(nameof(IsHidden));
            RaisePropertyChanged(nameof(IsVisible));
        }
    }
}
