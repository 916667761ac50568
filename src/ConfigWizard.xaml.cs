/*
 * Code-behind for the first-run wizard, which closes itself when a CloseMessage names it, as
 * ConfigWizardVM's finish command sends.
 */
namespace MetaVideoEditorEvolved
{
    using System.Windows;
    using GalaSoft.MvvmLight.Messaging;
    using Messages;

    /// <summary>
    /// Interaction logic for ConfigWizard.xaml
    /// </summary>
    public partial class ConfigWizard : Window
    {
        public ConfigWizard()
        {
            this.InitializeComponent();
            Messenger.Default.Register<CloseMessage>(this, message =>
            {
                // Other windows register for CloseMessage too, and this check ignores their
                // messages.
                if (message.WindowToClose == WindowType.ConfigWizard)
                {
                    this.Close();
                }
            });
        }
    }
}
