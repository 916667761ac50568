namespace MetaVideoEditorEvolved.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;
    using Engine;
    using Entity;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Threading;
    using Helper;
    using Messages;
    using mveEngine;
    using mveEngine.Processes;
    using UI;
    using UI.Entity;

    /// <summary>
    /// The view model of the main window: the library tree, the selected element and the ribbon's commands.
    /// </summary>
    public class MainWindowVM : ViewModelBase
    {
        private KernelEntity uiKernel;
        private MediaItemBaseEntity selectedUiMediaItem;
        private ObservableCollection<MultiAutoSearchItem> multiAutoSearchItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindowVM"/> class.
        /// </summary>
        public MainWindowVM()
        {
            LoadedCommand = new RelayCommand(() => UiKernel = KernelSessionManager.SessionInstance.KernelUiEntity);
            SearchCommand = new RelayCommand(() => new Search { DataContext = new SearchVM(SelectedUiMediaItem) }.ShowDialog(), () => SelectedUiMediaItem != null);
            AutoSearchCommand = new RelayCommand(() => AutoSearch());
            CloseAutoSearchCommand = new RelayCommand(() => Messenger.Default.Send(new CloseMessage { WindowToClose = WindowType.MultiAutoSearch }));
            SaveSelectedCommand = new RelayCommand(() => new WaitingWindow(() => Save(new[] { (VideoMediaElement)SelectedUiMediaItem }), Kernel.Instance.GetString("SaveSelectedMW")).ShowDialog(), () => SelectedUiMediaItem != null);
            SaveAllModifiedCommand = new RelayCommand(() => new WaitingWindow(() => Save(UiKernel.FlatListOfMediaItems.OfType<VideoMediaElement>().Where(e => e.HasChanged).ToList()), Kernel.Instance.GetString("SaveAllModifiedMW")).ShowDialog());
            SettingsCommand = new RelayCommand(() =>
            {
                var settings = new SettingsWindowVM();
                new SettingsWindow { DataContext = settings }.ShowDialog();
                if (settings.CanRebuild)
                {
                    Rebuild();
                }
            });
            AboutCommand = new RelayCommand(() => new AboutWindow { DataContext = new AboutWindowVM() }.ShowDialog());
            RebuildCommand = new RelayCommand(() => Rebuild());
            CreateMediaFolderCommand = new RelayCommand(() => new CreateMediaFolderWindow { DataContext = new CreateMediaFolderVM() }.ShowDialog());

            // A message carrying a search result applies it to the selected element; the auto
            // search's messages carry no result and only focus an element.
            Messenger.Default.Register<MediaItemChanged>(this, message =>
            {
                var element = SelectedUiMediaItem as VideoMediaElement;
                if (message.MediaItem != null && element != null)
                {
                    var item = Kernel.Instance.ItemCollection.FindById(element.Id);
                    SearchProcess.ApplyResult(item, message.MediaItem.Item);
                    item.CopyToMediaUiEntity(element);
                    element.HasChanged = true;
                }
            });
        }

        public ICommand LoadedCommand { get; private set; }

        public ICommand SearchCommand { get; private set; }

        public ICommand AutoSearchCommand { get; private set; }

        public ICommand CloseAutoSearchCommand { get; private set; }

        public ICommand SaveSelectedCommand { get; private set; }

        public ICommand SaveAllModifiedCommand { get; private set; }

        public ICommand SettingsCommand { get; private set; }

        public ICommand AboutCommand { get; private set; }

        public ICommand RebuildCommand { get; private set; }

        public ICommand CreateMediaFolderCommand { get; private set; }

        /// <summary>
        /// Gets or sets the library shown in the tree.
        /// </summary>
        public KernelEntity UiKernel
        {
            get { return uiKernel; }
            set
            {
                uiKernel = value;
                RaisePropertyChanged("UiKernel");
            }
        }

        /// <summary>
        /// Gets or sets the element selected in the tree.
        /// </summary>
        public MediaItemBaseEntity SelectedUiMediaItem
        {
            get { return selectedUiMediaItem; }
            set
            {
                selectedUiMediaItem = value;
                RaisePropertyChanged("SelectedUiMediaItem");
            }
        }

        /// <summary>
        /// Gets the elements of the running auto search.
        /// </summary>
        public ObservableCollection<MultiAutoSearchItem> MultiAutoSearchItems
        {
            get { return multiAutoSearchItems; }
            private set
            {
                multiAutoSearchItems = value;
                RaisePropertyChanged("MultiAutoSearchItems");
            }
        }

        /// <summary>
        /// Saves each element through the saver add-ins and rewrites its cache file. An element
        /// that fails is traced and the others go on.
        /// </summary>
        public void Save(IEnumerable<VideoMediaElement> elements)
        {
            foreach (VideoMediaElement element in elements)
            {
                try
                {
                    var item = Kernel.Instance.ItemCollection.FindById(element.Id);
                    AddInSaverManager.Current.Save(item);
                    Kernel.SaveItemToCache(item);
                    element.HasChanged = false;
                }
                catch (Exception ex)
                {
                    Tracer.TracerInstance.TraceError("Error saving " + element.Title, ex);
                }
            }
        }

        /// <summary>
        /// Searches each ticked element in turn in the background, while MultiAutoSearch shows them.
        /// </summary>
        private void AutoSearch()
        {
            MultiAutoSearchItems = new ObservableCollection<MultiAutoSearchItem>(UiKernel.FlatListOfMediaItems.OfType<VideoMediaElement>().Where(e => e.IsChecked).Select(e => new MultiAutoSearchItem(e)));
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) =>
            {
                foreach (MultiAutoSearchItem searchItem in (IEnumerable<MultiAutoSearchItem>)e.Argument)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => Messenger.Default.Send(new MediaItemChanged(searchItem)));
                    var item = Kernel.Instance.ItemCollection.FindById(searchItem.Element.Id);
                    searchItem.IsFound = SearchProcess.AutoSearch(item);
                    if (searchItem.IsFound == true)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            item.CopyToMediaUiEntity(searchItem.Element);
                            searchItem.Element.HasChanged = true;
                        });
                    }
                }
            };
            worker.RunWorkerAsync(MultiAutoSearchItems.ToList());
            new MultiAutoSearch { DataContext = this }.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the library behind the splash screen, then shows the rebuilt tree.
        /// </summary>
        private void Rebuild()
        {
            new SplahScreen(true).ShowDialog();
            LoadedCommand.Execute(null);
        }
    }
}
