namespace Fenrevel.Link.Core
{
   using System;
   using Fenrevel.Core.App;
   using Fenrevel.Link.Core.Views;
   using Fenrevel.Localization;
   using Fenrevel.RennoVex.Wpf.Properties.Controls;
   using Fenrevel.RennoVex.Wpf.Properties.ViewModels;

   /// <summary>
   /// Initializes the properties control.
   /// </summary>
   public sealed class PropertiesComponent : IAppComponent
   {
      #region Fields

      private readonly IAppController _app;
      private PropertiesPaneViewModel _viewModel;

      #endregion Fields

      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="PropertiesComponent"/> class.
      /// </summary>
      /// <param name="app">The application controller.</param>
      public PropertiesComponent(IAppController app)
      {
         _app = app;
      }

      #endregion Construction

      #region Methods

      /// <summary>
      /// Must run before AddPublisher or AddView, because both use the view model that is created
      /// here.
      /// </summary>
      void IAppComponent.Initialize()
      {
         _viewModel = new PropertiesPaneViewModel();
         var paneType = new PropertiesPaneType(_viewModel);
         _app.View.RegisterPaneType(Resources.Properties, paneType);
         // The properties pane docks on the right in the default layout.
         _app.View.DefaultLayout.Right = paneType;

         // Type.Missing is a Missing instance, so its type serves as the key for the empty
         // placeholder control.
         _viewModel.PropertyControls.Add(Type.Missing.GetType(), typeof(EmptyPropertiesControl));
      }

      /// <summary>
      /// Adds the specified setter.
      /// </summary>
      /// <param name="setter">The setter.</param>
      public void AddPublisher(IPropertiesPublisher setter)
      {
         _viewModel.AddPublisher(setter);
      }

      /// <summary>
      /// Adds the view.
      /// </summary>
      /// <typeparam name="TViewModel">The type of the view model.</typeparam>
      /// <typeparam name="TControl">The type of the like.</typeparam>
      public void AddView<TViewModel, TControl>()
         where TViewModel : IPropertiesHost
         where TControl : new()
      {
         _viewModel.PropertyControls.Add<TViewModel, TControl>();
      }

      #endregion Methods
   }
}
