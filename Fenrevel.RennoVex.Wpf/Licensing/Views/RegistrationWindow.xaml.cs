using System.Windows;
using Fenrevel.RennoVex.Wpf.Licensing.ViewModels;

namespace Fenrevel.RennoVex.Wpf.Licensing.Views
{
    public sealed partial class RegistrationWindow
    {
        private readonly RegistrationViewModel _viewModel;

        /// <summary>
        /// The window closes once the view model reports a registration.
        /// </summary>
        public RegistrationWindow(RegistrationViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            Owner = this.GetDefaultOwner();
            viewModel.Exit += (_, __) => Close();
            InitializeComponent();
        }

        /// <summary>
        /// A PasswordBox's password cannot be bound, so it is handed over on each change.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            _viewModel.Password = PasswordBox.Password;
        }
    }
}
