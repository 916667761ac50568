/*
 * Shows a waiting window, owned by the application's main window, while a supplied action runs off
 * the UI thread. On Loaded the window binds to itself and starts the action through the delegate's
 * BeginInvoke. DoAction logs any exception under the action's name and then marshals Close back to
 * the window's dispatcher, so the window closes whether the action succeeds or fails.
 */
namespace MetaVideoEditorEvolved
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Helper;

    public partial class WaitingWindow : Window, System.ComponentModel.INotifyPropertyChanged
    {   
        private string _Action;
        public string Action
        {
            get { return _Action; }
            set 
            {
                _Action = value;
                OnPropertyChanged("Action");
            }
        }
                
        public WaitingWindow()
        {
            InitializeComponent();
            // Owner is whatever Application.Current.MainWindow is at construction time; MainWindow
            // sets itself there once loaded.
            Owner = Application.Current.MainWindow;
        }

         public WaitingWindow(System.Action action, string actionName) : this()                
        {
            this.Loaded += (o, args) =>
                               {
                                   this.DataContext = this;
                                   System.Action injectedAction = () => DoAction(action);
                                   injectedAction.BeginInvoke(null, null);
                               };
            // The name is set before Loaded fires, so it is in place both for the binding and as
            // the label in error logs.
            this.Action = actionName;
        }

        private void DoAction(System.Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // The exception is logged, not rethrown, so the caller sees no failure beyond the
                // log and the window closing.
                Tracer.TracerInstance.TraceError("Error in " + Action, ex);
            }
            finally
            {
                // Close has to run on the window's own thread, and runs even if action throws.
                this.Dispatcher.Invoke(new System.Action(Close));
            }
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
