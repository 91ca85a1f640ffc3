namespace Fenrevel.Link.Core.Views
{
   using System.Windows;
   using Microsoft.Win32;
   using Fenrevel.Link.Core.ViewModels;

   /// <summary>
   /// Interaction logic for TaskbarIcon.xaml
   /// </summary>
   public sealed partial class TaskbarIcon : Window
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="TaskbarIcon"/> class.
      /// </summary>
      /// <param name="viewModel">The view model.</param>
      public TaskbarIcon(TaskbarIconViewModel viewModel)
      {
         // The data context is set before the markup loads, so bindings resolve right away.
         this.DataContext = viewModel;
         InitializeComponent();
         // The tray icon is disposed when the Windows session ends.
         SystemEvents.SessionEnding += (_, __) => this.tbIcon?.Dispose();
      }
   }
}
