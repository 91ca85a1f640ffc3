/*
 * A tree node that wraps one device view model and holds child nodes in an observable collection
 * for binding.
 */
using Fenrevel.Link.Core;
using System.Collections.ObjectModel;

namespace Fenrevel.RennoVex.IntelliViewLink.ViewModels
{
    sealed class LinkTreeViewModel
    {
        public ObservableCollection<LinkTreeViewModel> Devices { get; } = new ObservableCollection<LinkTreeViewModel>();

        public LinkTreeViewModel(DeviceViewModel device) =>
            Device = device;

        public DeviceViewModel Device { get; }
    }
}
