/*
 * Entry point for the link app. With the service switch, it only starts or stops the link service
 * and returns. Otherwise it claims the per-user instance and builds a WPF application that ends
 * only on explicit shutdown. On an AppController it then wires licensing, the device tree and
 * properties, panel import, the IPC client, the configuration window and the tray icon before
 * running the message loop. The setup step runs before any of that wiring.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Windows;
using Fenrevel.Core.App;
using Fenrevel.Core.Files;
using Fenrevel.Licensing;
using Fenrevel.Link.Core;
using Fenrevel.Link.Core.ViewModels;
using Fenrevel.Link.Core.Views;
using Fenrevel.Link.Core.Xml;
using Fenrevel.RennoVex.Core;
using Fenrevel.RennoVex.Core.Licensing;
using Fenrevel.RennoVex.Files;
using Fenrevel.RennoVex.IntelliViewLink.ViewModels;
using Fenrevel.RennoVex.IntelliViewLink.Views;
using Fenrevel.RennoVex.IntelliViewLink.Xml;
using Fenrevel.RennoVex.PanelImports.ViewModels;
using Fenrevel.RennoVex.PanelImports.Views;
using Fenrevel.RennoVex.Panels;
using Fenrevel.RennoVex.Wpf.Controls;

namespace Fenrevel.RennoVex.IntelliViewLink
{
    /// <summary>
    /// Starts the IntelliView Link app: one instance per user, a tray icon and the configuration
    /// window, beside the link service.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The service commands relaunch this program elevated to start or stop the service.
            if (args.Contains("-" + ServiceNames.IntelliViewLink))
            {
                // Both -start and -stop may be given, and start is called first; the controller is
                // disposed when this branch returns.
                using var service = new ServiceController(ServiceNames.IntelliViewLink);
                if (args.Contains("-start")) service.Start();
                if (args.Contains("-stop")) service.Stop();
                return;
            }

            // When Take returns false, this process exits before any application or controller is
            // created.
            if (!AppInstance.Take(AppInstanceKeys.Link, args)) return;
            // The configuration window hides instead of closing, so no open window may be left;
            // OnExplicitShutdown keeps the loop running until ApplicationProcess.Exit calls
            // Shutdown.
            var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            using var controller = new AppController(new ApplicationProcess(application), LicensedProducts.IntelliViewLink, args);
            // An AppProcessExitException from Start or the loop ends the process quietly, and the
            // finally releases the instance claim on every path.
            try
            {
                Start(controller);
                application.Run();
            }
            catch (AppProcessExitException)
            {
            }
            finally
            {
                AppInstance.Release();
            }
        }

        static void Start(AppController controller)
        {
            IAppController app = controller;
            controller.AddComponent<LicensingComponent>().AddComponent<PropertiesComponent>();
            var licensing = controller.GetComponent<LicensingComponent>();
            var properties = controller.GetComponent<PropertiesComponent>();

            var directory = new LinkDirectory();
            // When setup reports failure, app.Terminate is called before any device, pane or
            // window wiring is done.
            if (!Startup.Run(new DialogService(directory), app.Exit)) app.Terminate();

            var deviceCommands = new DeviceCommands();
            var factory = new DeviceViewModelFactory(new DeviceViewModelCreator())
                .Add(new LinkViewModelCreator(deviceCommands, app.Commands), DeviceType.Link)
                .Add(new PanelViewModelCreator(), DeviceType.Panel);
            var devices = new DeviceViewModelCache(factory);
            // Counts panel connections against the licensed PanelConnections feature and is
            // disposed with the app.
            var connections = new TrackedConnectionCount<IntelliViewLinkFeatures>(licensing.Server, IntelliViewLinkFeatures.PanelConnections);
            app.OnDispose(connections);
            var panelFiles = new FileDialog(directory.FullPath, new FileExtensions("Panel configuration files", ".Fenrevel_cfg"));
            // The lambda is run each time it is called, so the dialog gets the panels in the cache
            // at that moment as serial number and IP address pairs.
            var importDialog = new PanelConfigurationDialog(new PanelConfigurationRetriever(), panelFiles,
                () => devices.OfType<PanelViewModel>().Select(p => new PanelId(p.SerialNumber, p.IPAddress)).ToList());
            deviceCommands.Register(new ImportPanelsCommand(importDialog, connections, licensing.Server, devices));

            // The settings read config.xml; the cache is filled from them only after the tree pane
            // and property views are registered.
            var settings = new LinkSettings(new ConfigXml(directory.ConfigXml));
            var tree = new LinkPaneViewModel(settings, app.Messaging, devices);
            app.OnDispose(tree);
            // The configuration monitor is not started here but through app.Start, once every
            // registration is in place.
            app.OnStart(tree.ConfigurationMonitor.Start);
            properties.AddPublisher(tree);
            properties.AddView<PanelViewModel, PanelPropertiesControl>();
            properties.AddView<IntelliViewLinkViewModel, LinkPropertiesControl>();
            var treePane = new LinkPaneType(tree);
            app.View.RegisterPaneType(treePane.Id, treePane);
            app.View.DefaultLayout.Left = treePane;
            devices.Update(settings.Devices);

            var errors = new ErrorCache(app.Messaging, devices.Get);
            var ipc = new IpcClient(ProductType.IntelliViewLink, errors);
            app.OnStart(ipc.Start);
            app.OnDispose(ipc);

            // This executable is relaunched elevated with the service name as its switch, which is
            // the branch at the top of Main.
            var service = new ServiceViewModel(ServiceNames.IntelliViewLink,
                new ElevatedApplicationLauncher(new ExecutableFile(Assembly.GetEntryAssembly().Location), ServiceNames.IntelliViewLink),
                licensing.IsNewlyRegistered);
            app.OnDispose(service);
            var title = app.ProductProperties.Name;
            var window = new ConfigurationWindow(new ConfigurationViewModel(app.Messaging, service, title), app.View);
            app.AddCommandLineRoute(new ConfigurationCommandLine(window));
            // The tray icon reopens the hidden window through ForceShow, which shows and activates
            // it.
            new TaskbarIcon(new TaskbarIconViewModel(app.Messaging, window.ForceShow, title, "Resources/Link.ico", "Resources/LinkError.ico"));
            // Start comes last, after every OnStart and OnDispose registration.
            app.Start();
        }

        /// <summary>
        /// Adapts the WPF Application to IAppProcess so the controller can end the message loop
        /// through Shutdown.
        /// </summary>
        sealed class ApplicationProcess : IAppProcess
        {
            readonly Application _application;

            public ApplicationProcess(Application application) => _application = application;

            public void Exit() => _application.Shutdown();
        }
    }
}
