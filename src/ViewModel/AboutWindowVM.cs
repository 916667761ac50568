using System;
using GalaSoft.MvvmLight;
using System.Reflection;

namespace MetaVideoEditorEvolved.ViewModel
{
    /// <summary>
    /// view model that governs the about window
    /// </summary>
    public class AboutWindowVM : ViewModelBase
    {
        private Version currentVersion;
        /// <summary>
        /// Gets or sets the version of the MVE that the user is currently using
        /// </summary>
        /// <value>The current version.</value>
        public Version CurrentVersion
        {
            get { return currentVersion; }
            set
            {
                currentVersion = value;
                // Raised so a bound view refreshes when the version is replaced.
                RaisePropertyChanged("CurrentVersion");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutWindowVM"/> class.
        /// </summary>
        public AboutWindowVM()
        {
            // The field is set directly because no binding exists yet during construction. The
            // version is that of the assembly holding this class.
            currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
