using System;
using System.Collections.Generic;

namespace Fenrevel.Core.App
{
    /// <summary>
    /// A part of an application, built by <see cref="AppComponents"/> with the application's
    /// controller and then initialized.
    /// </summary>
    public interface IAppComponent
    {
        void Initialize();
    }

    /// <summary>
    /// Builds the application's components. Each component type has a constructor taking the
    /// controller (as the controller's own interface type), which this library does not know.
    /// </summary>
    public sealed class AppComponents
    {
        private readonly IAppComponent _controller;
        private readonly Dictionary<Type, IAppComponent> _components = new Dictionary<Type, IAppComponent>();

        public AppComponents(IAppComponent controller) => _controller = controller;

        public void Add<T>() where T : IAppComponent
        {
            var component = (T)Activator.CreateInstance(typeof(T), _controller);
            _components[typeof(T)] = component;
            component.Initialize();
        }

        public T Get<T>() where T : IAppComponent => (T)_components[typeof(T)];
    }

    /// <summary>
    /// Thrown to unwind out of startup so that the process ends.
    /// </summary>
    public sealed class AppProcessExitException : Exception
    {
    }

    /// <summary>
    /// The product whose link service an IPC client talks to.
    /// </summary>
    public enum ProductType
    {
        IntelliViewLink
    }
}
