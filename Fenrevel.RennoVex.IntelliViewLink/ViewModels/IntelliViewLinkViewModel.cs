/*
 * Edits a link's name, email and password and writes them back to the wrapped Xml.Link model. The
 * password field starts empty. Typing a non-empty value turns on editing mode, and leaving that
 * mode clears the field. Save commits the fields, keeps the stored password unless editing
 * produced one, and then ends editing.
 */
using System.Windows.Input;
using Fenrevel.Link.Core;
using Fenrevel.RennoVex.Wpf.ViewModels;
using Fenrevel.Wpf;
using Fenrevel.Wpf.ViewModels;

namespace Fenrevel.RennoVex.IntelliViewLink.ViewModels
{
    sealed class IntelliViewLinkViewModel : LinkViewModel
    {
        readonly Xml.Link _model;
        bool _isPasswordEditing;

        public IntelliViewLinkViewModel(Xml.Link link, ICommand registerCommand, ICommand viewLicenseCommand) : base(link.Name.GetDefaultIfEmpty(string.Empty), null, registerCommand, viewLicenseCommand)
        {
            _model = link;
            Email = new EmailAddressViewModel(link.Email, () => Email.Validate());
            // The |= only ever turns editing on. Clearing the field leaves the mode as it is.
            Password = new PasswordViewModel(string.Empty, () => IsPasswordEditing |= !string.IsNullOrEmpty(Password.Value));
            RevertPasswordCommand = new DelegateCommand(() => IsPasswordEditing = false, () => IsPasswordEditing);
        }

        public PasswordViewModel Password { get; }
        public EmailAddressViewModel Email { get; }
        public DelegateCommand RevertPasswordCommand { get; }

        public bool IsPasswordEditing
        {
            get => _isPasswordEditing;
            set
            {
                SetProperty(ref _isPasswordEditing, value);
                RevertPasswordCommand.RaiseCanExecuteChanged();

                // Turning editing off clears the typed password and its validation state, which is
                // how RevertPasswordCommand discards an entry.
                if (value) return;
                Password.Value = string.Empty;
                Password.ResetValidation();
            }
        }

        /// <summary>
        /// An empty password field falls back to the stored password. For example, an untouched
        /// field yields _model.Password.
        /// </summary>
        public Xml.Link AsLink() => new Xml.Link(Name.CurrentValue, Email.CurrentValue, Password.CurrentValue.IsNullOrEmpty() ? _model.Password : Password.CurrentValue);

        public override void Save()
        {
            // An invalid non-empty entry is replaced by the stored password, so that value is what
            // gets committed.
            if (IsPasswordEditing && !string.IsNullOrEmpty(Password.Value) && !Password.Validate())
            {
                Password.Value = _model.Password;
            }

            Name.Commit();
            Email.CommitValid();
            Password.Commit();
            _model.Name = Name;
            _model.Email = Email;
            // Outside editing mode, the model keeps its existing password.
            _model.Password = IsPasswordEditing ? Password.CommittedValue : _model.Password;
            // This runs last because turning editing off clears Password.Value.
            IsPasswordEditing = false;
        }
    }
}
