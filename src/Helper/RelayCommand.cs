/*
 * Wraps a delegate pair as a WPF ICommand, so view models can bind actions to controls without a
 * command class for each one.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace EyeCareApp.Helper
{
    public class RelayCommand : ICommand
    {
        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // execute is required; canExecute may be null.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always enabled.
            return _canExecute == null ? true : _canExecute(parameter);
        }

        /// <summary>
        /// Subscribers are handed to CommandManager.RequerySuggested, so WPF asks CanExecute again
        /// when it suggests a requery, not when this object changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
