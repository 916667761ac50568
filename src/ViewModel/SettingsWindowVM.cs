/*
 * Backs a WPF settings window using MVVM Light. The constructor copies every option from
 * Config.Instance, and the add-in lists from the reader, provider and saver managers, into
 * bindable properties. The view edits those properties through bindings and commands.
 * ConfirmCommand writes each value back to Config.Instance, puts the visible checkbox state into
 * the selected add-ins, asks each manager to save, and sends a CloseMessage. CancelCommand leaves
 * Config.Instance untouched, makes each add-in manager reload its configuration file, and sends
 * the same message. Up/Down commands reorder add-ins by adjusting their Index and rebuilding the
 * list from the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalaSoft.MvvmLight;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Media.Animation;
using System.Windows;
using System.Timers;
using System.Collections.ObjectModel;
using mveEngine;
using MetaVideoEditorEvolved.Messages;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using MetaVideoEditorEvolved.Engine;
using MetaVideoEditorEvolved.Engine.Entity;
using MetaVideoEditorEvolved.Helper;

namespace MetaVideoEditorEvolved.ViewModel
{
    /// <summary>
    /// Every setter below raises PropertyChanged through ViewModelBase using the property name as a
    /// string literal, so renaming a property means updating that literal too or the binding stops
    /// refreshing.
    /// </summary>
    public class SettingsWindowVM : ViewModelBase
    {
        private ObservableCollection<string> folders;
        private ObservableCollection<string> mediaBrowserFolders;
        private ObservableCollection<AddInInformation> saverAddIns;
        private ObservableCollection<AddInInformation> providerAddIns;
        private ObservableCollection<AddInInformation> readerAddIns;
        private AddInInformation saverAddInSelected;
        private AddInInformation providerAddInSelected;
        private AddInInformation readerAddInSelected;
        private string folderSelected;
        private string filmExtension;
        private string backgroundDisplaySelected;
        private string patternMovies;
        private string patternSeries;
        private string patternSeason;
        private string patternEpisodes;
        private string vlcPath;
        private string selectedTraceLevel;
        private bool isActivateDebug;
        private bool isOnlyAddMissingData;
        private bool isSaveWindowGeometry;
        private bool canUseColorsInTheThree;
        private bool enableMoviesRenaming;
        private bool enableSeriesRenaming;
        private bool enableSeasonsRenaming;
        private bool enableEpisodeRenaming;
        private bool removeAccentsFromCharacters;
        private bool useProxy;
        /// <summary>
        /// Holds a value meant to match one entry of MinimumSizes; it is loaded from
        /// Config.Instance.MinBackdropWidth and written back unchanged on confirm.
        /// </summary>
        private int minimumSizeSelected;
        /// <summary>
        /// Holds a value meant to match one entry of NumberBackdropChoices; it is loaded from and
        /// saved to Config.Instance.MaxBdSaved.
        /// </summary>
        private int numberBackdropChoiceSelected;
        /// <summary>
        /// Row position of the selected reader add-in in ReaderAddIns, set from the view. Up/Down
        /// commands use it to find the neighbouring entry, so it must agree with
        /// ReaderAddInSelected.
        /// </summary>
        private int localPluginSelectedIndex;
        private int providerPluginSelectedIndex;
        private int saverPluginSelectedIndex;
        /// <summary>
        /// Starts collapsed; the only code in this class that changes it is its own setter.
        /// </summary>
        private Visibility progressBarVisibility = Visibility.Collapsed;
        private ObservableCollection<string> traceLevels;

        /// <summary>
        /// The three checkbox lists start empty so the view binds to a non-null collection before
        /// any add-in is selected; each selection setter replaces its list with a new one.
        /// </summary>
        private ObservableCollection<AddInPropertyChecked> addinReaderPropertiesChecked = new ObservableCollection<AddInPropertyChecked>();
        private ObservableCollection<AddInPropertyChecked> addinProviderPropertiesChecked = new ObservableCollection<AddInPropertyChecked>();
        private ObservableCollection<AddInPropertyChecked> addinSaverPropertiesChecked = new ObservableCollection<AddInPropertyChecked>();

        /// <summary>
        /// Property setters run here before any view is attached, so their change notifications
        /// have no listeners yet; the bindings read the values when the view connects.
        /// </summary>
        public SettingsWindowVM()
        {
            // Each add-in list is sorted ascending by Index, so position 0 holds the lowest Index.
            // The Up/Down commands depend on the position in the collection following this order.
            this.saverAddIns = new ObservableCollection<AddInInformation>(AddInSaverManager.Current.AddIns.OrderBy(a => a.Index));
            this.providerAddIns = new ObservableCollection<AddInInformation>(AddInProviderManager.Current.AddIns.OrderBy(a => a.Index));
            this.readerAddIns = new ObservableCollection<AddInInformation>(AddInReaderManager.Current.AddIns.OrderBy(a => a.Index));
            // The selectable trace levels are exactly the TracerLevel enum names, which
            // ConfirmCommand later parses back with Enum.Parse.
            this.traceLevels = new ObservableCollection<string>(Enum.GetNames(typeof(TracerLevel)));
            // The ObservableCollection constructor copies the root folders, so adding or removing
            // folders here does not touch Config.Instance until ConfirmCommand assigns
            // Folders.ToList().
            Folders = new ObservableCollection<string>(Config.Instance.RootFolders);
            // The candidate folders that MediaBrowserFolderCommand merges into Folders in one
            // step.
            MediaBrowserFolders = new ObservableCollection<string>(FileUtil.GetMBfolders());
            IsActivateDebug = Config.Instance.EnableTraceLogging;
            IsOnlyAddMissingData = Config.Instance.AddMissingData;
            FilmExtension = Config.Instance.FilmExtension;
            MinimumSizeSelected = Config.Instance.MinBackdropWidth;
            NumberBackdropChoiceSelected = Config.Instance.MaxBdSaved;
            BackgroundDisplaySelected = Config.Instance.Background;
            IsSaveWindowGeometry = Config.Instance.FullscreenMode;
            CanUseColorsInTheThree = Config.Instance.UseTreeColor;
            EnableEpisodeRenaming = Config.Instance.RenameEpisodes;
            EnableMoviesRenaming = Config.Instance.RenameMovies;
            EnableSeasonsRenaming = Config.Instance.RenameSeasons;
            EnableSeriesRenaming = Config.Instance.RenameSeries;
            RemoveAccentsFromCharacters = Config.Instance.RemoveAccents;
            PatternEpisodes = Config.Instance.EpisodePattern;
            PatternMovies = Config.Instance.MoviePattern;
            PatternSeason = Config.Instance.SeasonPattern;
            PatternSeries = Config.Instance.SeriesPattern;
            VlcPath = Config.Instance.VlcPath;
            UseProxy = Config.Instance.useProxy;
            SelectedTraceLevel = Config.Instance.TraceLevel;
        }

        public ObservableCollection<string> Folders
        {
            get
            {
                return this.folders;
            }
            set
            {
                this.folders = value;
                this.RaisePropertyChanged("Folders");
            }
        }

        public ObservableCollection<string> MediaBrowserFolders
        {
            get
            {
                return this.mediaBrowserFolders;
            }
            set
            {
                this.mediaBrowserFolders = value;
                this.RaisePropertyChanged("MediaBrowserFolders");
            }
        }

        public string FolderSelected
        {
            get
            {
                return this.folderSelected;
            }
            set
            {
                this.folderSelected = value;
                this.RaisePropertyChanged("FolderSelected");
            }
        }

        /// <summary>
        /// Each read of this property builds a new RelayCommand, as do all command properties in
        /// this class; the commands keep no state of their own and read the view model at execution
        /// time.
        /// </summary>
        public ICommand SetVlcPathCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    // The filter only offers files named vlc.exe. If the dialog is cancelled,
                    // VlcPath keeps its previous value.
                    openFileDialog.Filter = "vlc application|vlc.exe";
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                        this.VlcPath = openFileDialog.FileName;
                });
            }
        }

        public ICommand AddFolderCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                    DialogResult result = folderBrowserDialog.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        // Contains uses default string equality, which is ordinal and
                        // case-sensitive, so the same path typed with different casing counts as a
                        // new folder.
                        if (!this.Folders.Contains(folderBrowserDialog.SelectedPath))
                        {
                            this.Folders.Add(folderBrowserDialog.SelectedPath);
                            // CanRebuild is set only when a folder was actually added; picking a
                            // folder already in the list changes nothing.
                            CanRebuild = true;
                        }
                    }
                });
            }
        }

        public ICommand RemoveFolderCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    // Remove does nothing if FolderSelected is not in the list. The CanExecute
                    // delegate disables the command while FolderSelected is null or empty.
                    this.Folders.Remove(this.FolderSelected);
                    CanRebuild = true;
                }, delegate { return !string.IsNullOrEmpty(FolderSelected); });
            }
        }

        public ICommand MediaBrowserFolderCommand
        {
            get
            {
               return new RelayCommand(delegate
               {
                   // Adds every discovered folder that is not already present. For example, with
                   // Folders = {A} and MediaBrowserFolders = {A, B}, only B is added and
                   // CanRebuild becomes true; if every folder is already present, CanRebuild is
                   // left unchanged.
                   foreach (string folder in this.MediaBrowserFolders)
                   {
                       if (!this.Folders.Contains(folder))
                       {
                           this.Folders.Add(folder);
                           CanRebuild = true;
                       }

                  }
               });
            }
        }

        public ObservableCollection<string> TraceLevels
        {
            get
            {
                return this.traceLevels;
            }
            set
            {
                this.traceLevels = value;
                this.RaisePropertyChanged("TraceLevels");
            }
        }

        /// <summary>
        /// Stored as a name string rather than a TracerLevel value; ConfirmCommand parses it back
        /// to the enum.
        /// </summary>
        public string SelectedTraceLevel
        {
            get
            {
                return this.selectedTraceLevel;
            }
            set
            {
                this.selectedTraceLevel = value;
                this.RaisePropertyChanged("SelectedTraceLevel");
            }
        }

        public bool UseProxy
        {
            get
            {
                return this.useProxy;
            }
            set
            {
                this.useProxy = value;
                this.RaisePropertyChanged("UseProxy");
            }
        }

        public string VlcPath
        {
            get
            {
                return this.vlcPath;
            }
            set
            {
                this.vlcPath = value;
                this.RaisePropertyChanged("VlcPath");
            }
        }
        public bool IsActivateDebug
        {
            get
            {
                return this.isActivateDebug;
            }
            set
            {
                this.isActivateDebug = value;
                this.RaisePropertyChanged("IsActivateDebug");
            }
        }

        public bool IsOnlyAddMissingData
        {
            get
            {
                return this.isOnlyAddMissingData;
            }
            set
            {
                this.isOnlyAddMissingData = value;
                this.RaisePropertyChanged("IsOnlyAddMissingData");
            }
        }

        public string FilmExtension
        {
            get
            {
                return this.filmExtension;
            }
            set
            {
                this.filmExtension = value;
                this.RaisePropertyChanged("FilmExtension");
            }
        }

        /// <summary>
        /// A new list is returned on every read, so the view should compare selections by value
        /// rather than by instance.
        /// </summary>
        public List<int> MinimumSizes
        {
            get
            {
                return new List<int>() { 0, 200, 400, 600, 800, 1000, 1200, 1600, 2000 };
            }
        }

        public int MinimumSizeSelected
        {
            get
            {
                return this.minimumSizeSelected;
            }
            set
            {
                this.minimumSizeSelected = value;
                this.RaisePropertyChanged("MinimumSizeSelected");
            }
        }

        /// <summary>
        /// The choices offered for Config.Instance.MaxBdSaved, rebuilt as a new list on each read.
        /// </summary>
        public List<int> NumberBackdropChoices
        {
            get
            {
                return new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 1000 };
            }
        }

        public int NumberBackdropChoiceSelected
        {
            get
            {
                return this.numberBackdropChoiceSelected;
            }
            set
            {
                this.numberBackdropChoiceSelected = value;
                this.RaisePropertyChanged("NumberBackdropChoiceSelected");
            }
        }

        /// <summary>
        /// These literal strings are stored verbatim in Config.Instance.Background, so any consumer
        /// of that setting must expect exactly these spellings.
        /// </summary>
        public List<string> BackgroundDisplay
        {
            get
            {
                return new List<string>() { "wmc", "grey" };
            }
        }

        public string BackgroundDisplaySelected
        {
            get
            {
                return this.backgroundDisplaySelected;
            }
            set
            {
                this.backgroundDisplaySelected = value;
                this.RaisePropertyChanged("BackgroundDisplaySelected");
            }
        }
        /// <summary>
        /// Mapped to Config.Instance.FullscreenMode, both on load and on confirm.
        /// </summary>
        public bool IsSaveWindowGeometry
        {
            get
            {
                return this.isSaveWindowGeometry;
            }
            set
            {
                this.isSaveWindowGeometry = value;
                this.RaisePropertyChanged("IsSaveWindowGeometry");
            }
        }

        /// <summary>
        /// Mapped to Config.Instance.UseTreeColor, both on load and on confirm.
        /// </summary>
        public bool CanUseColorsInTheThree
        {
            get
            {
                return this.canUseColorsInTheThree;
            }
            set
            {
                this.canUseColorsInTheThree = value;
                this.RaisePropertyChanged("CanUseColorsInTheThree");
            }
        }

        public bool EnableMoviesRenaming
        {
            get
            {
                return this.enableMoviesRenaming;
            }
            set
            {
                this.enableMoviesRenaming = value;
                this.RaisePropertyChanged("EnableMoviesRenaming");
            }
        }

        public bool EnableSeriesRenaming
        {
            get
            {
                return this.enableSeriesRenaming;
            }
            set
            {
                this.enableSeriesRenaming = value;
                this.RaisePropertyChanged("EnableSeriesRenaming");
            }
        }

        public bool EnableSeasonsRenaming
        {
            get
            {
                return this.enableSeasonsRenaming;
            }
            set
            {
                this.enableSeasonsRenaming = value;
                this.RaisePropertyChanged("EnableSeasonsRenaming");
            }
        }

        public bool EnableEpisodeRenaming
        {
            get
            {
                return this.enableEpisodeRenaming;
            }
            set
            {
                this.enableEpisodeRenaming = value;
                this.RaisePropertyChanged("EnableEpisodeRenaming");
            }
        }

        public bool RemoveAccentsFromCharacters
        {
            get
            {
                return this.removeAccentsFromCharacters;
            }
            set
            {
                this.removeAccentsFromCharacters = value;
                this.RaisePropertyChanged("RemoveAccentsFromCharacters");
            }
        }

        public string PatternMovies
        {
            get
            { 
                return this.patternMovies;
            }
            set
            {
                this.patternMovies = value;
                this.RaisePropertyChanged("PatternMovies");
            }
        }

        public string PatternSeries
        {
            get
            {
                return this.patternSeries;
            }
            set
            {
                this.patternSeries = value;
                this.RaisePropertyChanged("PatternSeries");
            }
        }

        public string PatternSeason
        {
            get
            { 
                return this.patternSeason;
            }
            set
            {
                this.patternSeason = value;
                this.RaisePropertyChanged("PatternSeason");
            }
        }

        public string PatternEpisodes
        {
            get
            {
                return this.patternEpisodes;
            }
            set
            {
                this.patternEpisodes = value;
                this.RaisePropertyChanged("PatternEpisodes");
            }
        }


        /// <summary>
        /// One AddInPropertyChecked per AddInProperty enum value, showing which properties the
        /// selected reader add-in retrieves. ReaderAddInSelected rebuilds this list; ConfirmCommand
        /// and the next selection change read it back.
        /// </summary>
        public ObservableCollection<AddInPropertyChecked> AddInReaderProperties
        {
            get
            {
                return this.addinReaderPropertiesChecked;
            }
            set
            {
                this.addinReaderPropertiesChecked = value;
                this.RaisePropertyChanged("AddInReaderProperties");
            }
        }

        public ICommand UpLocalCommand
        {
            get
            {
                // Swaps the selected reader with the entry above it by changing both Index values,
                // then rebuilds the list from the manager sorted by Index. The neighbour is found
                // from the current collection before it is replaced.
                return new RelayCommand(delegate
                {
                    // Example: selected at position 2 with Index 2, neighbour at position 1 with
                    // Index 1. After these two lines they hold 1 and 2, so the re-sort swaps them.
                    // This only works when adjacent entries have Index values exactly one apart.
                    this.ReaderAddInSelected.Index -= 1;
                    this.ReaderAddIns[this.LocalPluginSelectedIndex - 1].Index += 1;
                    // Replacing the collection raises ReaderAddIns so the view rebinds. The new
                    // order is visible only if the manager's AddIns exposes the same objects whose
                    // Index was just changed.
                    this.ReaderAddIns = new ObservableCollection<AddInInformation>(AddInReaderManager.Current.AddIns.OrderBy(a => a.Index));
                }, delegate { if (this.ReaderAddInSelected != null) {return this.LocalPluginSelectedIndex != 0; } return false ; });
            }
        }

        public ICommand DownLocalCommand
        {
            get
            {
                // The mirror of UpLocalCommand. Example: selected at position 0 with Index 0 and
                // neighbour at position 1 with Index 1 become 1 and 0, and the rebuilt list puts
                // the selection second.
                return new RelayCommand(delegate
                {
                    this.ReaderAddInSelected.Index += 1;
                    this.ReaderAddIns[this.LocalPluginSelectedIndex + 1].Index -= 1;
                    this.ReaderAddIns = new ObservableCollection<AddInInformation>(AddInReaderManager.Current.AddIns.OrderBy(a => a.Index));                
                }, delegate { if (this.ReaderAddInSelected != null) { return this.LocalPluginSelectedIndex != this.ReaderAddIns.Count-1; } return false; });
            }
        }

        public ICommand OptionLocalCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    // Opening the add-in's own option UI is left to AddInReaderManager. The
                    // command is enabled only while a reader is selected.
                    AddInReaderManager.Current.ShowOption(this.ReaderAddInSelected);
                }, delegate { return this.ReaderAddInSelected != null; });
            }
        }

        public ObservableCollection<AddInInformation> ReaderAddIns
        {
            get
            {
                return this.readerAddIns;
            }
            set
            {
                this.readerAddIns = value;
                this.RaisePropertyChanged("ReaderAddIns");
            }
        }

        public AddInInformation ReaderAddInSelected
        {
            get
            {
                return this.readerAddInSelected;
            }
            set
            {
                // The order here matters. The checkbox state is first copied into the outgoing
                // add-in's RetrieveProperty, then the backing field changes, and only then is the
                // checkbox list rebuilt. Reversing the steps would write one add-in's checkboxes
                // onto another.
                List<AddInProperty> addInProperties;
                // When the previous selection is null there is nothing to save. This happens on
                // the first selection, or after the view clears the selection.
                if (this.readerAddInSelected != null)
                {
                    addInProperties = new List<AddInProperty>();
                    foreach (AddInPropertyChecked checkedProperty in this.AddInReaderProperties)
                    {
                        if (checkedProperty.IsChecked)
                            addInProperties.Add(checkedProperty.Name);
                    }

                    // The new list replaces RetrieveProperty outright, so a property that is
                    // unchecked here is dropped from the add-in.
                    this.readerAddInSelected.RetrieveProperty = addInProperties;

                }

                this.readerAddInSelected = value;

                // A new collection is assigned instead of clearing the old one. That raises
                // AddInReaderProperties so the bound list switches to the new checkboxes.
                this.AddInReaderProperties = new ObservableCollection<AddInPropertyChecked>();

                // Builds one checkbox per enum name. Enum.Parse turns each name back into its
                // value, since enum names round-trip exactly.
                foreach (string propertyName in Enum.GetNames(typeof(AddInProperty)))
                {
                   AddInPropertyChecked newProperty = new AddInPropertyChecked();
                   newProperty.Name = (AddInProperty)Enum.Parse(typeof(AddInProperty), propertyName);
                   // A null selection yields a full list of unchecked boxes. A non-null add-in
                   // must have a non-null RetrieveProperty, because Contains is called on it.
                   if (this.readerAddInSelected != null && this.readerAddInSelected.RetrieveProperty.Contains((AddInProperty)Enum.Parse(typeof(AddInProperty), propertyName)))
                       newProperty.IsChecked = true;
 
                   this.AddInReaderProperties.Add(newProperty);
                }
                // LocalOptionImage has no backing field and depends on the selection, so it has to
                // be re-announced whenever the selection changes.
                this.RaisePropertyChanged("LocalOptionImage");
                this.RaisePropertyChanged("ReaderAddInSelected");
            }
        }
        
        public int LocalPluginSelectedIndex
        {
            get
            {
                return  this.localPluginSelectedIndex;
            }
            set
            {
                this.localPluginSelectedIndex = value;
                this.RaisePropertyChanged("LocalPluginSelectedIndex");
            }
        }


        /// <summary>
        /// Returns a relative image path. The enabled icon appears only while a reader add-in is
        /// selected, matching when OptionLocalCommand can run.
        /// </summary>
        public string LocalOptionImage
        {
            get
             {
                 if (this.ReaderAddInSelected != null)
                     return @"Images/Config.png";
                 else
                 return @"Images/ConfigDisabled.png";
             }
        }

        /// <summary>
        /// Holds the provider add-in's checkboxes; it is filled and read back in the same way as
        /// AddInReaderProperties.
        /// </summary>
        public ObservableCollection<AddInPropertyChecked> AddInProviderProperties
        {
            get
            {
                return this.addinProviderPropertiesChecked;
            }
            set
            {
                this.addinProviderPropertiesChecked = value;
                this.RaisePropertyChanged("AddInProviderProperties");
            }
        }

        public ICommand UpProviderCommand
        {
            get
            {
                // Uses the same Index swap and manager rebuild as UpLocalCommand, applied to the
                // provider list and ProviderPluginSelectedIndex.
                return new RelayCommand(delegate
                {
                    this.ProviderAddInSelected.Index -= 1;
                    this.ProviderAddIns[this.ProviderPluginSelectedIndex - 1].Index += 1;
                    this.ProviderAddIns = new ObservableCollection<AddInInformation>(AddInProviderManager.Current.AddIns.OrderBy(a => a.Index));
                }, delegate { if (this.ProviderAddInSelected != null) { return this.ProviderPluginSelectedIndex != 0; } return false; });
            }
        }

        public ICommand DownProviderCommand
        {
            get
            {
                // Uses the same Index swap as DownLocalCommand for provider add-ins. It is
                // disabled on the last row, so ProviderPluginSelectedIndex + 1 stays in range.
                return new RelayCommand(delegate
                {
                    this.ProviderAddInSelected.Index += 1;
                    this.ProviderAddIns[this.ProviderPluginSelectedIndex + 1].Index -= 1;
                    this.ProviderAddIns = new ObservableCollection<AddInInformation>(AddInProviderManager.Current.AddIns.OrderBy(a => a.Index));
                }, delegate { if (this.ProviderAddInSelected != null) { return this.ProviderPluginSelectedIndex != this.ProviderAddIns.Count - 1; } return false; });
            }
        }

        public ICommand OptionProviderCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    AddInProviderManager.Current.ShowOption(this.ProviderAddInSelected);
                }, delegate { return this.ProviderAddInSelected != null; });
            }
        }

        public ObservableCollection<AddInInformation> ProviderAddIns
        {
            get
            {
                return this.providerAddIns;
            }
            set
            {
                this.providerAddIns = value;
                this.RaisePropertyChanged("ProviderAddIns");
            }
        }

        public AddInInformation ProviderAddInSelected
        {
            get
            {
                return this.providerAddInSelected;
            }
            // Saves the outgoing provider's checkboxes into its RetrieveProperty, then rebuilds
            // AddInProviderProperties for the new selection, in the same order and for the same
            // reason as ReaderAddInSelected.
            set
            {
                List<AddInProperty> addInProperties;
                if (this.providerAddInSelected != null)
                {
                    addInProperties = new List<AddInProperty>();
                    foreach (AddInPropertyChecked checkedProperty in this.AddInProviderProperties)
                    {
                        if (checkedProperty.IsChecked)
                            addInProperties.Add(checkedProperty.Name);
                    }

                    this.providerAddInSelected.RetrieveProperty = addInProperties;

                }

                this.providerAddInSelected = value;

                this.AddInProviderProperties = new ObservableCollection<AddInPropertyChecked>();

                foreach (string propertyName in Enum.GetNames(typeof(AddInProperty)))
                {
                    AddInPropertyChecked newProperty = new AddInPropertyChecked();
                    newProperty.Name = (AddInProperty)Enum.Parse(typeof(AddInProperty), propertyName);
                    if (this.providerAddInSelected != null && this.providerAddInSelected.RetrieveProperty.Contains((AddInProperty)Enum.Parse(typeof(AddInProperty), propertyName)))
                        newProperty.IsChecked = true;

                    this.AddInProviderProperties.Add(newProperty);
                }
                // ProviderOptionImage is derived from the selection, so it is re-announced here.
                this.RaisePropertyChanged("ProviderOptionImage");
                this.RaisePropertyChanged("ProviderAddInSelected");
            }
        }

        public int ProviderPluginSelectedIndex
        {
            get
            {
                return this.providerPluginSelectedIndex;
            }
            set
            {
                this.providerPluginSelectedIndex = value;
                this.RaisePropertyChanged("ProviderPluginSelectedIndex");
            }
        }


        /// <summary>
        /// Shows the enabled icon only while a provider add-in is selected, matching when
        /// OptionProviderCommand can run.
        /// </summary>
        public string ProviderOptionImage
        {
            get
            {
                if (this.ProviderAddInSelected != null)
                    return @"Images/Config.png";
                else
                    return @"Images/ConfigDisabled.png";
            }
        }



        public ObservableCollection<AddInPropertyChecked> AddInSaverProperties
        {
            get
            {
                return this.addinSaverPropertiesChecked;
            }
            set
            {
                this.addinSaverPropertiesChecked = value;
                this.RaisePropertyChanged("AddInSaverProperties");
            }
        }

        public ICommand UpSaverCommand
        {
            get
            {
                // Uses the same Index swap as UpLocalCommand for saver add-ins. The neighbour
                // position comes from SaverAddInSelectedIndex, which is backed by
                // saverPluginSelectedIndex.
                return new RelayCommand(delegate
                {
                    this.SaverAddInSelected.Index -= 1;
                    this.SaverAddIns[this.SaverAddInSelectedIndex - 1].Index += 1;
                    this.SaverAddIns = new ObservableCollection<AddInInformation>(AddInSaverManager.Current.AddIns.OrderBy(a => a.Index));
                }, delegate 
                { if (this.saverAddInSelected != null) { return this.SaverAddInSelectedIndex != 0; } return false; });
            }
        }

        public ICommand DownSaverCommand
        {
            get
            {
                // Uses the same Index swap as DownLocalCommand for saver add-ins. It is disabled
                // on the last row of saverAddIns.
                return new RelayCommand(delegate
                {
                    this.SaverAddInSelected.Index += 1;
                    this.SaverAddIns[this.SaverAddInSelectedIndex + 1].Index -= 1;
                    this.SaverAddIns = new ObservableCollection<AddInInformation>(AddInSaverManager.Current.AddIns.OrderBy(a => a.Index));
                }, delegate { if (this.SaverAddInSelected != null) { return this.SaverAddInSelectedIndex != this.saverAddIns.Count-1; } return false ; });
            }
        }

        public ICommand OptionSaverCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    AddInSaverManager.Current.ShowOption(this.SaverAddInSelected);
                } , delegate { return this.SaverAddInSelected != null; });
            }
        }

        public ObservableCollection<AddInInformation> SaverAddIns
        {
            get
            {
                return this.saverAddIns;
            }
            set
            {
                this.saverAddIns = value;
                this.RaisePropertyChanged("SaverAddIns");
            }
        }

        public AddInInformation SaverAddInSelected
        {
            get
            {
                return this.saverAddInSelected;
            }
            // Copies the outgoing saver's checkboxes into its RetrieveProperty before rebuilding
            // AddInSaverProperties for the new selection. A null new selection produces an
            // all-unchecked list.
            set
            {
                List<AddInProperty> addInProperties;
                if (this.saverAddInSelected != null)
                {
                     addInProperties = new List<AddInProperty>();
                    foreach (AddInPropertyChecked checkedProperty in this.AddInSaverProperties)
                    {
                        if (checkedProperty.IsChecked)
                            addInProperties.Add(checkedProperty.Name);
                    }

                    this.saverAddInSelected.RetrieveProperty = addInProperties;

                }
                this.saverAddInSelected = value;


                this.AddInSaverProperties = new ObservableCollection<AddInPropertyChecked>();

                foreach (string propertyName in Enum.GetNames(typeof(AddInProperty)))
                {
                    AddInPropertyChecked newProperty = new AddInPropertyChecked();
                    newProperty.Name = (AddInProperty)Enum.Parse(typeof(AddInProperty), propertyName);
                    if (this.saverAddInSelected != null && this.saverAddInSelected.RetrieveProperty.Contains((AddInProperty)Enum.Parse(typeof(AddInProperty), propertyName)))
                        newProperty.IsChecked = true;

                    this.AddInSaverProperties.Add(newProperty);
                }

               
                this.RaisePropertyChanged("SaverAddInSelected");
                // SaverOptionImage depends on SaverAddInSelected, so it is raised after every
                // selection change.
                this.RaisePropertyChanged("SaverOptionImage");
            }
        }

        /// <summary>
        /// Must match the row of SaverAddInSelected in SaverAddIns for the saver Up/Down commands
        /// to move the right neighbour.
        /// </summary>
        public int SaverAddInSelectedIndex
        {
            get
            {
                return this.saverPluginSelectedIndex;
            }
            set
            {
                this.saverPluginSelectedIndex = value;
                this.RaisePropertyChanged("SaverAddInSelectedIndex");
            }
        }


        public string SaverOptionImage
        {
            get
            {
                if (this.SaverAddInSelected != null)
                    return @"Images/Config.png";
                else
                    return @"Images/ConfigDisabled.png";
            }
        }

        /// <summary>
        /// This auto-property has no change notification. Only the three folder commands set it,
        /// always to true, and nothing in this class clears it.
        /// </summary>
        public bool CanRebuild
        {
            get;
            private set;
        }

        public string NameWindow
        {
            get
            {
                // The window title is looked up from Kernel's string table under the key
                // "SettingsMW".
                return Kernel.Instance.GetString("SettingsMW");
            }
        }

        public ICommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    // ToList copies the edited folders, so Config.Instance gets its own list
                    // instead of the bound collection.
                    Config.Instance.RootFolders = Folders.ToList();
                    Config.Instance.EnableTraceLogging = IsActivateDebug;
                    Config.Instance.AddMissingData = IsOnlyAddMissingData;
                    Config.Instance.FilmExtension = FilmExtension;
                    Config.Instance.MinBackdropWidth = MinimumSizeSelected;
                    Config.Instance.MaxBdSaved = NumberBackdropChoiceSelected;
                    Config.Instance.Background = BackgroundDisplaySelected;
                    Config.Instance.FullscreenMode = IsSaveWindowGeometry;
                    Config.Instance.UseTreeColor = CanUseColorsInTheThree;
                    Config.Instance.RenameEpisodes = EnableEpisodeRenaming;
                    Config.Instance.RenameMovies = EnableMoviesRenaming;
                    Config.Instance.RenameSeasons = EnableSeasonsRenaming;
                    Config.Instance.RenameSeries = EnableSeriesRenaming;
                    Config.Instance.RemoveAccents = RemoveAccentsFromCharacters;
                    Config.Instance.EpisodePattern = PatternEpisodes;
                    Config.Instance.MoviePattern = PatternMovies;
                    Config.Instance.SeasonPattern = PatternSeason;
                    Config.Instance.SeriesPattern = PatternSeries;
                    Config.Instance.useProxy = UseProxy;
                    Config.Instance.VlcPath = VlcPath;
                    Config.Instance.TraceLevel = SelectedTraceLevel;
                    // The tracer level changes immediately. Enum.Parse throws for a null name or
                    // one that is not a TracerLevel name, which would stop the command before the
                    // add-ins are saved and before the window closes.
                    Tracer.TracerInstance.Level = (TracerLevel)Enum.Parse(typeof(TracerLevel), SelectedTraceLevel);

                    //save AddInSaver properties
                    if (this.saverAddInSelected != null)
                    {
                        List<AddInProperty>  addInProperties = new List<AddInProperty>();
                        foreach (AddInPropertyChecked checkedProperty in this.AddInSaverProperties)
                        {
                            if (checkedProperty.IsChecked)
                                addInProperties.Add(checkedProperty.Name);
                        }

                        this.saverAddInSelected.RetrieveProperty = addInProperties;

                    }
                    AddInSaverManager.Current.SaveAllConfiguration();

                    //save AddInProvider properties
                    if (this.providerAddInSelected != null)
                    {
                        List<AddInProperty> addInProperties = new List<AddInProperty>();
                        foreach (AddInPropertyChecked checkedProperty in this.AddInProviderProperties)
                        {
                            if (checkedProperty.IsChecked)
                                addInProperties.Add(checkedProperty.Name);
                        }

                        this.providerAddInSelected.RetrieveProperty = addInProperties;

                    }

                    // Provider state is copied first and then saved, in the same order as the
                    // saver block above.
                    AddInProviderManager.Current.SaveAllConfiguration();

                    //save AddInReader properties
                    if (this.readerAddInSelected != null)
                    {
                        List<AddInProperty> addInProperties = new List<AddInProperty>();
                        foreach (AddInPropertyChecked checkedProperty in this.AddInReaderProperties)
                        {
                            if (checkedProperty.IsChecked)
                                addInProperties.Add(checkedProperty.Name);
                        }

                        this.readerAddInSelected.RetrieveProperty = addInProperties;

                    }

                    // Reader state is copied and saved last. Each manager saves only after its own
                    // selected add-in has been updated.
                    AddInReaderManager.Current.SaveAllConfiguration();
                    // Closing is requested through the default Messenger rather than by touching
                    // the window. It is sent last, after all settings and add-in configurations
                    // are written.
                    Messenger.Default.Send<CloseMessage>(new CloseMessage() { WindowToClose = MetaVideoEditorEvolved.Messages.WindowType.SettingsWindow });
                });
            }
        }


        /// <summary>
        /// Settings edited in this view model are discarded simply because only ConfirmCommand
        /// copies them to Config.Instance.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    // Up/Down and the selection setters have already changed Index and
                    // RetrieveProperty on add-in objects. Reloading each manager's configuration
                    // file is the only step here that touches add-in state.
                    AddInSaverManager.Current.LoadAllConfigurationFileAddIn();
                    AddInProviderManager.Current.LoadAllConfigurationFileAddIn();
                    AddInReaderManager.Current.LoadAllConfigurationFileAddIn();
                    Messenger.Default.Send<CloseMessage>(new CloseMessage() { WindowToClose = MetaVideoEditorEvolved.Messages.WindowType.SettingsWindow });
                });
            }
        }

        /// <summary>
        /// Starts collapsed, as set on its field, and nothing in this class changes it.
        /// </summary>
        public Visibility ProgressBarVisibility
        {
            get
            {
                return this.progressBarVisibility;
            }
            set
            {
                this.progressBarVisibility = value;
                this.RaisePropertyChanged("ProgressBarVisibility");
            }
        }
    }
}
