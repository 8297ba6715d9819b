/*
 * A WPF ICommand around one delegate: it can execute only when a delegate was supplied, and
 * Execute hands the command parameter straight to it.
 */
using System;
using System.Windows.Input;

namespace LiveVideoDownload.model
{
    public class AnotherCommandImplementation : ICommand
    {
        private readonly Action<object> _execute;

        /// <summary>
        /// Leaves _execute null, so CanExecute returns false and Execute does nothing.
        /// </summary>
        public AnotherCommandImplementation() { }

        public AnotherCommandImplementation(Action<object> execute)
        {
            this._execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return this._execute != null;
        }

        public void Execute(object parameter)
        {
            this._execute?.Invoke(parameter);
        }
    }
}
