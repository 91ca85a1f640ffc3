/*
 * Holds the properties host currently shown in the properties pane and keeps the publishers in
 * step with it. Any registered publisher can switch the current host by raising its event. A
 * switch saves the old host, updates the title, and tells every publisher about the new host.
 */
using System.Collections.Generic;
using Fenrevel.Localization;
using Fenrevel.RennoVex.Wpf.Properties.Controls;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.Wpf.Properties.ViewModels
{
    public sealed class PropertiesPaneViewModel : BindableBase, IPaneTitle
    {
        private IPropertiesHost _current;
        private readonly ICollection<IPropertiesPublisher> _publishers = new List<IPropertiesPublisher>();


        public PropertiesPaneViewModel() =>
            PropertyControls = new PropertyControls();


        public PropertyControls PropertyControls { get; }

        public string Title => _current != null ? Resources.Placeholder0_Properties.FormatCurrentCulture(_current.DataType) : Resources.Properties;

        public IPropertiesHost Current
        {
            get => _current;
            set
            {
                if (!ReferenceEquals(_current, value))
                {
                    // The outgoing host is saved before it is replaced; setting the same instance
                    // again does nothing, not even a save.
                    _current?.Save();
                    SetProperty(ref _current, value);
                    RaisePropertyChanged(nameof(Title));
                    _publishers.ForEach(p => p.OnPropertiesPublished(_current));
                }
            }
        }

        public void AddPublisher(IPropertiesPublisher publisher)
        {
            _publishers.Add(publisher);
            publisher.PublishProperties += (sender, e) => Current = e;
        }
    }
}
