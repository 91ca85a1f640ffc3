namespace Fenrevel.Wpf.ViewModels
{
    /// <summary>
    /// An edited field: its value is checked by Validate and kept by Commit.
    /// </summary>
    public interface IPropertyViewModel
    {
        /// <summary>
        /// The result of the last validation.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Checks the current value, shows any error and returns whether it is valid.
        /// </summary>
        bool Validate();

        /// <summary>
        /// Makes the current value the committed one.
        /// </summary>
        void Commit();
    }
}
