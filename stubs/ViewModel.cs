// Stand-in for the support framework's HP.SupportFramework.UI.ViewModel (not available here).
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace HP.SupportFramework.UI.ViewModel
{
    /// <summary>
    /// Base class of the view models: raises PropertyChanged for the bindings.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A command that calls the action it was built from; it can always execute.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
