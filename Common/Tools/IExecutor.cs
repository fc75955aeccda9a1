using System;

namespace Common.Tools
{
    /// <summary>
    /// Runs actions where the host wants them, on the UI thread or at once.
    /// </summary>
    public interface IExecutor
    {
        void Execute(Action action);
        void Execute(Action<object> action, object parameter);
    }
}
