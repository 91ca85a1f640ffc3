/*
 * Code-behind for the first-time account window. It copies the password box into the view model
 * and closes when saving succeeds.
 */
using System.Windows;
using Fenrevel.RennoVex.IntelliViewLink.ViewModels;

namespace Fenrevel.RennoVex.IntelliViewLink.Views
{
    /// <summary>
    /// First-time setup of the link's account; closes once it is saved.
    /// </summary>
    sealed partial class LinkWindow
    {
        readonly LinkWindowViewModel _viewModel;

        public LinkWindow(LinkWindowViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password is not a bindable property, so each change is copied by hand.
        /// </summary>
        void OnPasswordChanged(object sender, RoutedEventArgs e) => _viewModel.Password.Value = PasswordBox.Password;

        void OnSave(object sender, RoutedEventArgs e)
        {
            // When Execute returns false, the window stays open for another try.
            if (_viewModel.SaveCommand.Execute()) Close();
        }
    }
}
