/*
 * Contract for the application controller. It exposes the licensed product and its properties, the
 * view, commands, messaging and command-line arguments. Callers can register start actions,
 * disposables and command-line handlers, and can end the app through Terminate, Exit or Dispose.
 */
using System;
using System.Collections.Generic;

using Fenrevel.Licensing;

namespace Fenrevel.Link.Core
{
    public interface IAppController : IAppProcess, IDisposable
    {
        LicensedProducts Product { get; }

        LicensedProductProperties ProductProperties { get; }

        AppView View { get; }

        AppCommands Commands { get; }

        IAppMessaging Messaging { get; }

        IEnumerable<string> CommandLine { get; }

        void Terminate();

        void Start();

        void OnDispose(IDisposable disposable);

        void OnStart(Action action);

        void AddCommandLineRoute(ICommandLineHandler commandLineHandler);
    }
}
