/*
 * Validates an email address field: a blank value gives the required error, and a value passes
 * only when MailAddress parses it and its Address equals the whole text.
 */
using System;
using System.Net.Mail;

namespace Fenrevel.RennoVex.Wpf.ViewModels
{
    public sealed class EmailAddressViewModel : PropertyViewModel<string>
    {
        public EmailAddressViewModel(string value, Action changed = null)
            : base(value, changed)
        {
        }

        /// <summary>
        /// The value must be a bare address such as name@example.com, without a display name.
        /// </summary>
        protected override string GetError(string value)
        {
            if (value.IsNullOrWhiteSpace())
            {
                return "An email address is required.";
            }

            try
            {
                return new MailAddress(value).Address == value ? null : "Enter a valid email address.";
            }
            catch (FormatException)
            {
                return "Enter a valid email address.";
            }
        }
    }
}
