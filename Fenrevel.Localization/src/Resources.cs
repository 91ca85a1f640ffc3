/*
 * Supplies the user-interface texts as static properties, each returning the same fixed English
 * literal on every read. Nothing here looks up a culture, resource file or translation, so every
 * caller gets exactly these strings. The format strings keep their literal {0} until a caller
 * fills it through string.Format or FormatCurrentCulture from StringExtensions.
 */
namespace Fenrevel.Localization
{
    /// <summary>
    /// The user-interface texts of the Fenrevel applications. Texts named with "placeholder0" or
    /// ending in "_0" are format strings that take one argument.
    /// </summary>
    public static class Resources
    {
        public static string A_username_and_password_are_required => "A username and password are required.";

        public static string Add_Panels => "Add Panels";

        public static string Enter_a_code_to_validate_the_license => "Enter a code to validate the license.";

        public static string Enter_all_required_fields_and_select_a_license_to_register => "Enter all required fields and select a license to register.";

        public static string Error => "Error";

        /// <summary>
        /// For example, Expired_0.FormatCurrentCulture(x) gives "Expired " followed by x as the
        /// current culture formats it.
        /// </summary>
        public static string Expired_0 => "Expired {0}";

        public static string Expires_0 => "Expires {0}";

        /// <summary>
        /// The body sits on the next line only for length; like the others it returns one constant
        /// literal, here two sentences in one string.
        /// </summary>
        public static string Failed_to_retrieve_the_panel_configuration_file_The_panel_serial_number_is_required_to_add_this_panel =>
            "Failed to retrieve the panel configuration file. The panel serial number is required to add this panel.";

        public static string Invalid_File => "Invalid file.";

        public static string Not_available => "Not available";

        public static string Offline_Validation_Code => "Offline Validation Code";

        public static string Panel => "Panel";

        /// <summary>
        /// Read without formatting, the text still holds the braces, so a caller that shows it
        /// directly displays "{0} Licensing".
        /// </summary>
        public static string Placeholder0_Licensing => "{0} Licensing";

        public static string Placeholder0_Properties => "{0} Properties";

        public static string Properties => "Properties";

        public static string Selected_license_does_not_support_this_version_of_the_product => "Selected license does not support this version of the product.";

        public static string The_file_placeholder0_could_not_be_read => "The file {0} could not be read.";

        public static string The_license_needs_to_be_validated => "The license needs to be validated.";

        public static string This_software_does_not_have_a_valid_license_Please_contact_your_dealer => "This software does not have a valid license. Please contact your dealer.";

        public static string Unable_to_connect_to_placeholder0 => "Unable to connect to {0}.";

        public static string Unrecognized_validation_code_Please_contact_your_dealer => "Unrecognized validation code. Please contact your dealer.";

        public static string Username_or_password_is_incorrect => "Username or password is incorrect.";

        public static string Yes => "Yes";
    }
}
