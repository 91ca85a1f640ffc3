/*
 * Validates a panel serial number: the value must not be blank and must not equal any serial
 * number the usedSerialNumbers function gives.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenrevel.RennoVex.Wpf.ViewModels
{
    public sealed class PanelSerialNumberViewModel : PropertyViewModel<string>
    {
        private readonly Func<IEnumerable<string>> _usedSerialNumbers;

        /// <summary>
        /// usedSerialNumbers gives the serial numbers other panels hold; it is asked on each
        /// validation.
        /// </summary>
        public PanelSerialNumberViewModel(string value, Func<IEnumerable<string>> usedSerialNumbers = null, Action changed = null)
            : base(value, changed)
        {
            _usedSerialNumbers = usedSerialNumbers;
        }

        protected override string GetError(string value)
        {
            if (value.IsNullOrWhiteSpace())
            {
                return "A serial number is required.";
            }

            // Without a function the duplicate check is skipped. The == comparison is
            // case-sensitive, so "ab1" and "AB1" do not count as duplicates.
            if (_usedSerialNumbers?.Invoke().Any(s => s == value) == true)
            {
                return "This serial number is already used by another panel.";
            }

            return null;
        }
    }
}
