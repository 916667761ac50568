/*
 * Code-behind for the create-media-folder window: the main window owns it, and it closes when a
 * CloseMessage names its window type.
 */
namespace MetaVideoEditorEvolved
{
    using System.Windows;
    using GalaSoft.MvvmLight.Messaging;
    using Messages;

    /// <summary>
    /// Interaction logic for CreateMediaFolderWindow.xaml
    /// </summary>
    public partial class CreateMediaFolderWindow : Window
    {
        public CreateMediaFolderWindow()
        {
            this.InitializeComponent();
            Owner = Application.Current.MainWindow;
            Messenger.Default.Register<CloseMessage>(this, message =>
            {
                // Messages meant for the other registered windows are ignored here.
                if (message.WindowToClose == WindowType.CreateMediaFolderWindow)
                {
                    this.Close();
                }
            });
        }
    }
}
