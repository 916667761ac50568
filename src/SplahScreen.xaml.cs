/*
 * Shows the splash window and drives a SplashScreenVM, which receives the rebuild flag. Once the
 * window has loaded, it listens for a close request aimed at the splash screen and for a request
 * to open the main window. It then runs the view model's load command, after both listeners are in
 * place.
 */
using System.Windows;
using System.Windows.Controls;
using MetaVideoEditorEvolved.UI;
using GalaSoft.MvvmLight.Messaging;
using MetaVideoEditorEvolved.Messages;
using MetaVideoEditorEvolved.ViewModel;
namespace MetaVideoEditorEvolved
{
    /// <summary>
    /// Interaction logic for SplahScreen.xaml
    /// </summary>
    public partial class SplahScreen : Window
    {
        private bool isRebuild;
        private SplashScreenVM vm;

        public SplahScreen()
        {
            this.InitializeComponent();
            this.vm = new MetaVideoEditorEvolved.ViewModel.SplashScreenVM(isRebuild);
            this.DataContext = vm;
        }

        public SplahScreen(bool isRebuild)
            : this()
        {
            // The chained parameterless constructor has already built a view model with the flag
            // still false. This constructor replaces that view model with one built from the given
            // flag.
            this.isRebuild = isRebuild;
            // A window cannot be set as its own owner, so ownership is taken only when a different
            // main window exists.
            if (Application.Current.MainWindow != null && Application.Current.MainWindow != this)
            {
                Owner = Application.Current.MainWindow;
            }
            vm = new MetaVideoEditorEvolved.ViewModel.SplashScreenVM(this.isRebuild);

            //Set the splash screen view model as the data context
            this.DataContext = vm;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //Register for any message closing the window
            Messenger.Default.Register<CloseMessage>(this, (message) =>
            {
                if (message.WindowToClose == WindowType.SplashScreen)
                {
                    this.Close();
                }
            });
            Messenger.Default.Register<OpenWindowMessage>(this,
                (message) =>
                {
                    if (message.WindowToOpen == WindowType.MainWindow)
                    {
                        // A new main window is created and shown for each such message.
                        new MainWindow().Show();
                    }
                });

            //Execute the view models load command
            vm.LoadedCommand.Execute(null);
        }
    }
}
