using System;
using System.Collections.Generic;

namespace Fenrevel.Core.App
{
    /// <summary>
    /// Actions kept to be run later, in the order they were added.
    /// </summary>
    public sealed class ActionList
    {
        private readonly List<Action> _actions = new List<Action>();

        public void Add(Action action) => _actions.Add(action);

        public void InvokeAll() => _actions.ForEach(action => action());
    }

    /// <summary>
    /// Disposables owned together. Disposing the list disposes them in the reverse order they were
    /// added and empties it, so a second Dispose does nothing.
    /// </summary>
    public sealed class DisposeList : IDisposable
    {
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        public void Add(IDisposable disposable) => _disposables.Add(disposable);

        public void Dispose()
        {
            for (var i = _disposables.Count - 1; i >= 0; i--)
                _disposables[i].Dispose();

            _disposables.Clear();
        }
    }
}
