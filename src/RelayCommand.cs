/*
 * Adapts parameterless delegates to WPF's ICommand so view models can bind actions to controls;
 * CanExecute and Execute both ignore the command parameter.
 */
using System;
using System.Windows.Input;

namespace PersonalFinanceWindow.ViewModel
{
    internal class RelayCommand : ICommand
    {
        private Action methodToExecute;
        private Func<bool> canExecuteEvaluator;

        /// <summary>
        /// Forwards subscriptions to CommandManager.RequerySuggested, so WPF re-asks CanExecute
        /// whenever it suggests a requery; this class never raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public RelayCommand(Action methodToExecute, Func<bool> canExecuteEvaluator)
        {
            this.methodToExecute = methodToExecute;
            this.canExecuteEvaluator = canExecuteEvaluator;
        }

        public RelayCommand(Action methodToExecute)
            : this(methodToExecute, null)
        { }

        public bool CanExecute(object parameter)
        {
            // With no evaluator, as from the single-argument constructor, the command is always
            // enabled.
            if (this.canExecuteEvaluator == null)
            {
                return true;
            }
            else
            {
                return this.canExecuteEvaluator.Invoke();
            }
        }

        public void Execute(object parameter)
        {
            this.methodToExecute.Invoke();
        }
    }
}
