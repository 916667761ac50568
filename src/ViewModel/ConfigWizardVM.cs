/*
 * Backs the first-run wizard. It starts from the configured root folders and lets the user add
 * folders through a folder browser. On finish it stores the list, clears the first-run flag and
 * asks the wizard window by message to close.
 */
namespace MetaVideoEditorEvolved.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Input;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using Messages;
    using mveEngine;

    /// <summary>
    /// The view model of the first-run wizard, where the user chooses the root folders.
    /// </summary>
    public class ConfigWizardVM : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigWizardVM"/> class.
        /// </summary>
        public ConfigWizardVM()
        {
            Folders = new ObservableCollection<string>(Config.Instance.RootFolders);
            AddFolderCommand = new RelayCommand(() =>
            {
                var folderBrowserDialog = new FolderBrowserDialog();
                // A folder already in the list is not added again, so picking the same path twice
                // leaves one entry.
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK && !Folders.Contains(folderBrowserDialog.SelectedPath))
                {
                    Folders.Add(folderBrowserDialog.SelectedPath);
                }
            });
            FinishCommand = new RelayCommand(() =>
            {
                Config.Instance.RootFolders = Folders.ToList();
                // Both settings are written before the close message, so they are set by the time
                // the window closes.
                Config.Instance.IsFirstRun = false;
                Messenger.Default.Send(new CloseMessage { WindowToClose = WindowType.ConfigWizard });
            });
        }

        public ObservableCollection<string> Folders { get; private set; }

        public ICommand AddFolderCommand { get; private set; }

        public ICommand FinishCommand { get; private set; }
    }
}
