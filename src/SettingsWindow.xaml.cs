/*
 * Code-behind for the settings window, which the main window owns and which closes itself on a
 * CloseMessage naming SettingsWindow.
 */
namespace MetaVideoEditorEvolved
{
    using System.Windows;
    using GalaSoft.MvvmLight.Messaging;
    using Messages;

    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            this.InitializeComponent();
            Owner = Application.Current.MainWindow;
            // Every open window gets each CloseMessage, and the check below ignores messages for
            // other windows.
            Messenger.Default.Register<CloseMessage>(this, message =>
            {
                if (message.WindowToClose == WindowType.SettingsWindow)
                {
                    this.Close();
                }
            });
        }
    }
}
