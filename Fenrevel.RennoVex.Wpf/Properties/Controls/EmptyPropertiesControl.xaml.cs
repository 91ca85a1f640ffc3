/*
 * Loads the markup of a user control that has no code-behind logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Fenrevel.RennoVex.Wpf.Properties.Controls
{
    public sealed partial class EmptyPropertiesControl : UserControl
    {
        public EmptyPropertiesControl() => InitializeComponent();
    }
}
