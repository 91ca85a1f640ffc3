// Stands in for Xceed AvalonDock's XmlLayoutSerializer (Xceed.Wpf.AvalonDock.Layout.Serialization),
// which saves a DockingManager's layout to XML and restores it. Only the members the project uses;
// its XML is this stand-in's own: one element per layout element, named by its type.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    /// <summary>
    /// Raised for each content read back; the handler supplies its Content, or sets Cancel to
    /// leave it out of the layout.
    /// </summary>
    public class LayoutSerializationCallbackEventArgs : CancelEventArgs
    {
        public LayoutSerializationCallbackEventArgs(LayoutContent model, object previousContent)
        {
            Model = model;
            Content = previousContent;
        }

        public LayoutContent Model { get; }

        public object Content { get; set; }
    }

    public class XmlLayoutSerializer
    {
        public XmlLayoutSerializer(DockingManager manager)
        {
            Manager = manager;
        }

        public event EventHandler<LayoutSerializationCallbackEventArgs> LayoutSerializationCallback;

        public DockingManager Manager { get; }

        /// <summary>
        /// Writes the manager's layout; contents are stored by ContentId, never their views.
        /// </summary>
        public void Serialize(string filepath)
        {
            Write(Manager.Layout).Save(filepath);
        }

        /// <summary>
        /// Replaces the manager's layout with the one read from the file.
        /// </summary>
        public void Deserialize(string filepath)
        {
            Manager.Layout = (LayoutRoot)Read(XElement.Load(filepath));
        }

        private static XElement Write(ILayoutElement element)
        {
            var xml = new XElement(element.GetType().Name);
            switch (element)
            {
                case LayoutAnchorablePaneGroup group:
                    xml.SetAttributeValue(nameof(group.DockWidth), new GridLengthConverter().ConvertToInvariantString(group.DockWidth));
                    xml.SetAttributeValue(nameof(group.Orientation), group.Orientation);
                    break;

                case LayoutAnchorable anchorable:
                    xml.SetAttributeValue(nameof(anchorable.ContentId), anchorable.ContentId);
                    xml.SetAttributeValue(nameof(anchorable.Title), anchorable.Title);
                    xml.SetAttributeValue(nameof(anchorable.IsHidden), anchorable.IsHidden);
                    break;
            }

            if (element is ILayoutContainer container)
            {
                xml.Add(container.Children.Select(Write));
            }

            return xml;
        }

        /// <summary>
        /// Children come first, so a content cancelled by the callback is left out of its pane.
        /// </summary>
        private ILayoutElement Read(XElement xml)
        {
            var children = xml.Elements().Select(Read).Where(c => c != null).ToList();
            switch (xml.Name.LocalName)
            {
                case nameof(LayoutRoot):
                    return new LayoutRoot { RootPanel = children.OfType<LayoutPanel>().FirstOrDefault() };

                case nameof(LayoutPanel):
                    var panel = new LayoutPanel();
                    children.Cast<ILayoutPanelElement>().ToList().ForEach(panel.Children.Add);
                    return panel;

                case nameof(LayoutAnchorablePaneGroup):
                    var group = new LayoutAnchorablePaneGroup
                    {
                        DockWidth = (GridLength)new GridLengthConverter().ConvertFromInvariantString((string)xml.Attribute(nameof(LayoutAnchorablePaneGroup.DockWidth))),
                        Orientation = (Orientation)Enum.Parse(typeof(Orientation), (string)xml.Attribute(nameof(LayoutAnchorablePaneGroup.Orientation))),
                    };
                    children.Cast<ILayoutAnchorablePane>().ToList().ForEach(group.Children.Add);
                    return group;

                case nameof(LayoutAnchorablePane):
                    var pane = new LayoutAnchorablePane();
                    children.Cast<LayoutAnchorable>().ToList().ForEach(pane.Children.Add);
                    return pane;

                case nameof(LayoutAnchorable):
                    var anchorable = new LayoutAnchorable
                    {
                        ContentId = (string)xml.Attribute(nameof(LayoutAnchorable.ContentId)),
                        Title = (string)xml.Attribute(nameof(LayoutAnchorable.Title)),
                    };
                    if ((bool)xml.Attribute(nameof(LayoutAnchorable.IsHidden)))
                    {
                        anchorable.Hide();
                    }

                    var args = new LayoutSerializationCallbackEventArgs(anchorable, null);
                    LayoutSerializationCallback?.Invoke(this, args);
                    if (args.Cancel)
                    {
                        return null;
                    }

                    anchorable.Content = args.Content;
                    return anchorable;

                default:
                    throw new FormatException("Unknown layout element " + xml.Name.LocalName + ".");
            }
        }
    }
}
