using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace Fenrevel.RennoVex.Wpf.ViewModels
{
    public sealed class IPAddressViewModel : PropertyViewModel<string>
    {
        private readonly Func<IEnumerable<string>> _usedAddresses;

        /// <summary>
        /// usedAddresses gives the addresses other panels hold; it is asked on each validation.
        /// </summary>
        public IPAddressViewModel(string value, Func<IEnumerable<string>> usedAddresses = null, Action changed = null)
            : base(value, changed)
        {
            _usedAddresses = usedAddresses;
        }

        /// <summary>
        /// The value must be an IPv4 address written as four numbers, such as 192.168.1.10.
        /// </summary>
        protected override string GetError(string value)
        {
            if (value.IsNullOrWhiteSpace())
            {
                return "An IP address is required.";
            }

            if (value.Split('.').Length != 4 || !System.Net.IPAddress.TryParse(value, out var address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                return "Enter a valid IP address.";
            }

            if (_usedAddresses?.Invoke().Any(a => a == value) == true)
            {
                return "This IP address is already used by another panel.";
            }

            return null;
        }
    }
}
