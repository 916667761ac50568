/*
 * Backs the media folder creation window. Choosing a root folder, either from the configured root
 * folders or through a browse dialog, builds a CreateMediaFolderHelper for it and fills Items with
 * the helper's media entries. The execute command then runs a BackgroundWorker that passes each
 * item to that same helper. The close and execute commands are enabled only while the worker is
 * idle, and executing also needs a path and at least one item.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight;
using MetaVideoEditorEvolved.Entity;
using MetaVideoEditorEvolved.Helper;
using System.Windows;
using System.Windows.Controls;
using MetaVideoEditorEvolved.Messages;
using GalaSoft.MvvmLight.Messaging;
using mveEngine;
using System.Windows.Forms;
using mveEngine.Processes;

namespace MetaVideoEditorEvolved.ViewModel
{
    /// <summary>
    /// ViewModel to control the creation of MetaFolders
    /// </summary>
    public class CreateMediaFolderVM : ViewModelBase
    {
        private String path;
        /// <summary>
        /// Shared by the command predicates and the execute command. Its IsBusy state keeps the
        /// window open and blocks a second run while folders are being created.
        /// </summary>
        private BackgroundWorker bwMoveMedia = new BackgroundWorker();
        /// <summary>
        /// Rebuilt on every Path assignment. The worker reads this field, so it works with the
        /// helper of the folder chosen last.
        /// </summary>
        private CreateMediaFolderHelper helper;
        private ObservableCollection<CreateMediaFolderItem> items = new ObservableCollection<CreateMediaFolderItem>();
        private ObservableCollection<String> folderMediaList;

        /// <summary>
        /// Gets the folder media list.
        /// </summary>
        public ObservableCollection<String> FolderMediaList
        {
            get { return folderMediaList; }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        public ObservableCollection<CreateMediaFolderItem> Items
        {
            get { return items; }
            set
            {
                items = value;
                RaisePropertyChanged("Items");
            }
        }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        public string Path
        {
            get { return path; }
            set
            {
                // A folder enters the list only once. Choosing D:\Movies twice leaves a single
                // entry, and a folder not yet listed is appended after the configured root
                // folders.
                if (!FolderMediaList.Contains(value))
                {
                    FolderMediaList.Add(value);
                }

                helper = new CreateMediaFolderHelper(value);

                // Items is replaced and raises its change notification before the new path is
                // stored and announced.
                this.Items = new ObservableCollection<CreateMediaFolderItem>(helper.GetMediaFolder());
                path = value;
                RaisePropertyChanged("Path");
            }
        }
        public ICommand CloseCommand
        {
            get;
            private set;
        }
        public ICommand ChooseDirectoryCommand
        {
            get;
            private set;
        }
        public ICommand ExecuteCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateMediaFolderVM"/> class.
        /// </summary>
        public CreateMediaFolderVM()
        {
            folderMediaList = new ObservableCollection<string>(Config.Instance.RootFolders);
            CloseCommand = new RelayCommand(() =>
                Messenger.Default.Send(new CloseMessage { WindowToClose = WindowType.CreateMediaFolderWindow }),
                ()=>(bwMoveMedia!=null && !bwMoveMedia.IsBusy));
            // Starting the worker returns at once. The predicate's IsBusy check keeps a second
            // start from being requested while a run is in progress.
            ExecuteCommand = new RelayCommand(() => bwMoveMedia.RunWorkerAsync(),
                () => !string.IsNullOrEmpty(Path) && Items != null && Items.Any()
                    && (bwMoveMedia != null && !bwMoveMedia.IsBusy));
            ChooseDirectoryCommand = new RelayCommand(() =>
                {
                    using (FolderBrowserDialog FBD = new FolderBrowserDialog())
                    {
                        // A cancelled dialog leaves Path and Items unchanged. OK goes through the
                        // Path setter, which rebuilds the helper and the item list.
                        if (FBD.ShowDialog() == DialogResult.OK)
                        {
                            Path = FBD.SelectedPath;
                        }
                    }
                });
            // Runs on a background thread, handling items in order. An item that fails is traced
            // and the others go on.
            bwMoveMedia.DoWork += (s, e) =>
            {
                foreach (CreateMediaFolderItem item in Items)
                {
                    try
                    {
                        helper.CreateMediaFolder(item);
                    }
                    catch (Exception ex)
                    {
                        Tracer.TracerInstance.TraceError("Error creating media folder for " + item.FilePath, ex);
                    }
                }
            };
        }
    }
}
