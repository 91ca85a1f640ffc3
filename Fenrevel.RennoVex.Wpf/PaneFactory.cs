/*
 * Pane factories pair a pane type with fixed arguments, and two collection types nest them into
 * anchored groups of tab groups for LayoutDefinition. Each Create call asks the type for a new
 * Pane.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// Creates panes.
    /// </summary>
    public sealed class PaneFactory
    {
        public PaneFactory(IPaneType paneType, params string[] arguments)
        {
            PaneType = paneType;
            // A null params array is stored as an empty one, so Create never passes null to
            // CreatePane.
            Arguments = arguments ?? System.Array.Empty<string>();
        }

        private IPaneType PaneType { get; }
        private string[] Arguments { get; }

        public Pane Create()
        {
            return PaneType.CreatePane(Arguments);
        }
    }

    /// <summary>
    /// Groups pane factory groups for anchoring.
    /// </summary>
    public sealed class PaneFactoryAnchorableGroup : Collection<PaneFactoryTabGroup>
    {
        public PaneFactoryAnchorableGroup(PaneFactoryTabGroup paneTabGroup)
        {
            Add(paneTabGroup);
        }

        /// <summary>
        /// Tab groups are added in enumeration order, which becomes the order of the anchorable
        /// panes that Layout adds to the vertical group.
        /// </summary>
        public PaneFactoryAnchorableGroup(IEnumerable<PaneFactoryTabGroup> paneTabGroups)
        {
            paneTabGroups.ForEach(Add);
        }
    }

    /// <summary>
    /// Groups pane factories in a horizontal tab group.
    /// </summary>
    public sealed class PaneFactoryTabGroup : Collection<PaneFactory>
    {
        public PaneFactoryTabGroup(PaneFactory pane)
        {
            Add(pane);
        }
    }
}
