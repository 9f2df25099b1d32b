/*
 * Wraps a parameterless action as an ICommand whose executability is fixed at construction;
 * CanExecuteChanged keeps no handlers, so it never raises.
 */
using System;
using System.Windows.Input;

namespace FalconManufacturerDemo.ViewModel
{
    /// <summary>
    /// A command that runs an action and is executable as given.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly bool _canExecute;

        public DelegateCommand(Action execute, bool canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler? CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object? parameter) => _canExecute;

        /// <summary>
        /// The command parameter is ignored, because the action takes none.
        /// </summary>
        public void Execute(object? parameter) => _execute();
    }
}
