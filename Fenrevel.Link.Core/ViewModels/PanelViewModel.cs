/*
 * View model for a single panel device, wrapping its name, serial number, IP address, user code
 * and port in editable field view models. It can be built from a stored XML panel or from an
 * import wrapper. It converts back to the XML panel type through AsPanel. Id comes from the serial
 * number, so panels with the same serial share an Id.
 */
using System.Linq;

using Fenrevel.Link.Core.Xml;
using Fenrevel.RennoVex.ClientProtocol;
using Fenrevel.RennoVex.Panels;
using Fenrevel.RennoVex.Wpf.Controls;
using Fenrevel.RennoVex.Wpf.ViewModels;
using Fenrevel.Wpf.ViewModels;

using LocalizedResources = Fenrevel.Localization.Resources;

namespace Fenrevel.Link.Core.ViewModels
{
    public class PanelViewModel : DeviceViewModel
    {
        /// <summary>
        /// Both public constructors lead into the protected one; the XML panel supplies Port, while
        /// the import wrapper supplies PortNumber.
        /// </summary>
        public PanelViewModel(Fenrevel.Link.Core.Xml.Panel panel, DeviceViewModel parent)
            : this(panel.Name, panel.SerialNumber, panel.IPAddress, panel.UserCode, panel.Port, parent)
        {
        }

        public PanelViewModel(PanelConfigurationWrapper panel, DeviceViewModel parent)
            : this(panel.Name, panel.SerialNumber, panel.IPAddress, panel.UserCode, panel.PortNumber, parent)
        {
        }

        /// <summary>
        /// Protected so derived panel types can pass field values directly; the name goes to the
        /// base DeviceViewModel.
        /// </summary>
        protected PanelViewModel(string name, string serialNumber, string ipAddress, string userCode, int portNumber, DeviceViewModel parent)
            : base(name, parent)
        {
            IPAddress = new IPAddressViewModel(ipAddress);
            UserCode = new PanelUserCodeViewModel(userCode);
            SerialNumber = new PanelSerialNumberViewModel(serialNumber);
            PortNumber = new PortNumberViewModel(portNumber);
        }

        public override string Id => SerialNumber;

        public override string DataType => LocalizedResources.Panel;

        public override string DisplayName => ObjectAddress.ToNameAddressDisplay(Name, SerialNumber);

        public IPAddressViewModel IPAddress { get; }

        public PanelUserCodeViewModel UserCode { get; }

        public PanelSerialNumberViewModel SerialNumber { get; }

        public PortNumberViewModel PortNumber { get; }

        /// <summary>
        /// Name and port are committed with Commit, while IP address, user code and serial number
        /// go through CommitValid.
        /// </summary>
        public override void Save()
        {
            Name.Commit();
            PortNumber.Commit();
            IPAddress.CommitValid();
            UserCode.CommitValid();
            SerialNumber.CommitValid();
        }

        /// <summary>
        /// Returns the user's Yes/No answer to deleting the panel, cast to bool from the prompt's
        /// result.
        /// </summary>
        public override bool Prompt()
        {
            return (bool)Fenrevel.RennoVex.Wpf.Controls.Prompt.Show("This operation will delete the panel from IntelliView. Data related to this panel will also be deleted. Continue?", "IntelliView Link", PromptButtons.YesNo());
        }

        /// <summary>
        /// Builds the XML panel from each field's CurrentValue; the port is turned into a string
        /// with ToStringInvariant because the XML panel takes it as text.
        /// </summary>
        public virtual Fenrevel.Link.Core.Xml.Panel AsPanel()
        {
            return new Fenrevel.Link.Core.Xml.Panel(Name.CurrentValue, SerialNumber.CurrentValue, IPAddress.CurrentValue, UserCode.CurrentValue, PortNumber.CurrentValue.ToStringInvariant());
        }
    }
}
