/*
 * Collects a name, email and password for a new link. On save, it writes them, with no panels, to
 * the link directory's config XML and records success in IsSaved.
 */
using System.Linq;
using Fenrevel.Link.Core;
using Fenrevel.Link.Core.Xml;
using Fenrevel.RennoVex.Files;
using Fenrevel.RennoVex.IntelliViewLink.Xml;
using Fenrevel.RennoVex.Wpf.ViewModels;
using Fenrevel.Wpf;
using Fenrevel.Wpf.ViewModels;

namespace Fenrevel.RennoVex.IntelliViewLink.ViewModels
{
    sealed class LinkWindowViewModel
    {
        readonly ILinkDirectory _directory;

        public LinkWindowViewModel(ILinkDirectory directory)
        {
            _directory = directory;
            Name = new NameViewModel(string.Empty);
            Email = new EmailAddressViewModel(string.Empty);
            Password = new PasswordViewModel(string.Empty);
            SaveCommand = new DelegatePredicateCommand(Save);
        }

        public bool IsSaved { get; private set; }
        public NameViewModel Name { get; }
        public EmailAddressViewModel Email { get; }
        public PasswordViewModel Password { get; }
        public IPredicateCommand SaveCommand { get; }

        bool Save()
        {
            // A non-null result from CommitIfAllValid stops the save: nothing is written, IsSaved
            // stays false and false is returned.
            if (new IPropertyViewModel[] {Name, Email, Password}.CommitIfAllValid() is not null) return false;
            // Uses a fresh LinkSettings built over the directory's config XML path.
            new LinkSettings(new ConfigXml(_directory.ConfigXml)).Write(new Xml.Link(Name, Email, Password), Enumerable.Empty<Fenrevel.Link.Core.Xml.Panel>());
            IsSaved = true;
            return true;
        }
    }
}
