using System;

namespace Fenrevel.RennoVex.Wpf.Properties.ViewModels
{
    /// <summary>
    /// A source of selections for the properties pane, told of every item the pane shows.
    /// </summary>
    public interface IPropertiesPublisher
    {
        /// <summary>
        /// Raised with the item the pane should show, or null for none.
        /// </summary>
        event EventHandler<IPropertiesHost> PublishProperties;

        /// <summary>
        /// The pane now shows this item, whoever published it.
        /// </summary>
        void OnPropertiesPublished(IPropertiesHost properties);
    }
}
