namespace MetaVideoEditorEvolved.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Engine;
    using Entity;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using Messages;
    using UI.Entity;

    /// <summary>
    /// The view model of the Search window for one element.
    /// </summary>
    public class SearchVM : ViewModelBase
    {
        private string query;
        private ObservableCollection<MediaItem> results = new ObservableCollection<MediaItem>();
        private MediaItem selectedResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchVM"/> class.
        /// </summary>
        /// <param name="element">The element to search for.</param>
        public SearchVM(MediaItemBaseEntity element)
        {
            this.Title = element.Title;
            this.query = element.Title;
        }

        /// <summary>
        /// Gets the title of the element searched for.
        /// </summary>
        public string Title { get; private set; }

        public string Query
        {
            get { return query; }
            set
            {
                query = value;
                RaisePropertyChanged("Query");
            }
        }

        public ObservableCollection<MediaItem> Results
        {
            get { return results; }
            set
            {
                results = value;
                RaisePropertyChanged("Results");
            }
        }

        public MediaItem SelectedResult
        {
            get { return selectedResult; }
            set
            {
                selectedResult = value;
                RaisePropertyChanged("SelectedResult");
            }
        }

        /// <summary>
        /// Asks the providers for the query.
        /// </summary>
        public void SearchMedia()
        {
            Results = new ObservableCollection<MediaItem>(AddInProviderManager.Current.Search(Query).Select(item => new MediaItem(item)));
        }

        /// <summary>
        /// Sends the selected result to the main window.
        /// </summary>
        public void UpdateItemSelected()
        {
            Messenger.Default.Send(new MediaItemChanged(SelectedResult));
        }
    }
}
