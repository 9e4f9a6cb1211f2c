using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace WaiMvvmToolkit.Mediator
{
    /// <summary>The one mediator view models are built with.</summary>
    public sealed class Mediator
    {
        private static readonly Mediator instance = new Mediator();

        private Mediator()
        {
        }

        public static Mediator Instance
        {
            get { return instance; }
        }
    }
}

namespace WaiMvvmToolkit.Base
{
    /// <summary>A view model: tells its view when a property changes; Load and UnLoad follow its view.</summary>
    public abstract class MvvmViewModelBase : INotifyPropertyChanged
    {
        private readonly Mediator.Mediator mediator;

        protected MvvmViewModelBase(Mediator.Mediator mediator)
        {
            this.mediator = mediator;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract void Load();

        public abstract void UnLoad();

        /// <summary>Raises PropertyChanged for the property the expression reads, as in RaisePropertyChanged(() => Name).</summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
            }
        }
    }
}

namespace WaiMvvmToolkit.Commands
{
    /// <summary>A command that runs an action.</summary>
    public class RelayCommand : ICommand
    {
        private readonly Action execute;

        public RelayCommand(Action execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute();
        }
    }
}
