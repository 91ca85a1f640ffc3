/*
 * Base for pane types. CreatePane builds a Pane whose id is this type's Id with the given
 * arguments and whose view comes from CreateView; the title defaults to the Id and the close
 * command defaults to null.
 */
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.Wpf
{
    public abstract class PaneType : IPaneType
    {
        protected abstract object CreateView(string[] args);

        protected PaneType(string id)
        {
            Id = id;
        }

        public string Id { get; }

        protected virtual string GetTitleText(string[] args)
        {
            return Id;
        }

        protected virtual IPredicateCommand GetPaneCloseCommand()
        {
            return null;
        }

        protected virtual IPaneTitle GetTitle(string[] args)
        {
            return new PaneTitle(GetTitleText(args));
        }

        protected virtual IPaneHideCancel GetClose()
        {
            return new PaneHideCancel(GetPaneCloseCommand());
        }

        public virtual Pane CreatePane(params string[] args)
        {
            // CreateView runs only when the pane's View is first read, because Pane wraps this
            // delegate in a Lazy.
            return new Pane(new PaneId(Id, args), GetTitle(args), GetClose(), () => CreateView(args));
        }
    }
}
