/*
 * Owns the application's components, start actions, disposables and command-line routing, and
 * exposes them through IAppController. During setup, components register start actions, objects to
 * dispose and command-line handlers. Start then runs the start actions and gives the command-line
 * router to AppInstance.AcceptMessages, so command lines it receives reach the handlers. Dispose
 * clears the handlers first, then disposes everything collected, including the messaging hub.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Fenrevel.Core.App;
using Fenrevel.Licensing;
using Fenrevel.RennoVex.Core;
using Fenrevel.RennoVex.Wpf;
using Xceed.Wpf.AvalonDock;
using Application=System.Windows.Application;

namespace Fenrevel.Link.Core
{
    public sealed class AppController : IAppController, IAppProcess, IDisposable, IAppComponent
    {
        private readonly IAppProcess _process;
        private readonly AppComponents _components;
        private readonly ActionList _startActions;
        private readonly DisposeList _disposables;
        private readonly AppCommandLine _commandLine;

        public LicensedProducts Product { get; }
        public LicensedProductProperties ProductProperties { get; }
        public IEnumerable<string> CommandLine { get; }
        AppView IAppController.View { get; } = new AppView();
        AppCommands IAppController.Commands { get; } = new AppCommands();
        IAppMessaging IAppController.Messaging { get; } = new AppMessaging();

        public AppController(IAppProcess process, LicensedProducts product, IEnumerable<string> commandLine)
        {
            _process = process;
            Product = product;
            ProductProperties = LicensedProductProperties.Get(product);
            CommandLine = commandLine;
            _components = new AppComponents(this);
            _startActions = new ActionList();
            _disposables = new DisposeList();
            _commandLine = new AppCommandLine();
            // Messaging goes in the dispose list here, so its open subscriptions end when the
            // controller is disposed.
            _disposables.Add(((IAppController)this).Messaging);
        }

        void IAppProcess.Exit() => _process.Exit();

        /// <summary>
        /// Terminate never returns normally; it throws AppProcessExitException for an outer caller
        /// to handle.
        /// </summary>
        void IAppController.Terminate() => throw new AppProcessExitException();
        
        void IAppController.OnDispose(IDisposable disposable) => _disposables.Add(disposable);

        void IAppController.OnStart(Action action) => _startActions.Add(action);

        void IAppComponent.Initialize() { }

        void IAppController.AddCommandLineRoute(ICommandLineHandler commandLineHandler) => _commandLine.Register(commandLineHandler);

        void IAppController.Start()
        {
            // Start actions finish before any command line can be routed to the handlers.
            _startActions.InvokeAll();
            AppInstance.AcceptMessages(_commandLine.Route);
        }
        
        /// <summary>
        /// Returns this controller so that AddComponent calls can be chained.
        /// </summary>
        public AppController AddComponent<T>() where T : IAppComponent
        {
            _components.Add<T>();
            return this;
        }

        public T GetComponent<T>() where T : IAppComponent => _components.Get<T>();

        public void Dispose()
        {
            // Handlers are cleared before the disposables go, so a command line routed afterwards
            // reaches no handler.
            _commandLine.Dispose();
            _disposables.Dispose();
        }
    }
}
