namespace MetaVideoEditorEvolved.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using Helper;
    using Messages;
    using mveEngine;
    using UI;
    using UI.Entity;
    using Messenger = GalaSoft.MvvmLight.Messaging.Messenger;

    ///<summary>
    ///The ViewModel for the splashscreen.xaml UI
    ///</summary>
    public class SplashScreenVM : GalaSoft.MvvmLight.ViewModelBase
    {
        #region fields

        private BackgroundWorker worker;
        private int steps;
        private int totalSteps = 100;
        private string statusText;
        private bool isDetailNeeded;
        private bool isRebuild;
        private int totalItemsCache;
        private int loadedItemCache;
        private Dispatcher dispatcher = new Dispatcher();
        private string screenWidth;
        private UI.Entity.KernelEntity uiKernel;

        #endregion fields

        /// <summary>
        /// Initializes a new instance of the <see cref="SplashScreenVM" /> class.
        /// </summary>
        /// <param name="isRebuild">if set to <c>true</c> [is rebuild].</param>
        public SplashScreenVM(bool isRebuild)
        {
            // A rebuild runs from the main window, which already exists, so the tracer level and
            // file name are set only on the first start.
            this.isRebuild = isRebuild;
            if (this.isRebuild)
            {
                // The wider splash leaves room for the per-item "CreateCache" status, which
                // carries the item title and its count.
                this.screenWidth = "500";
            }
            else
            {
	            this.screenWidth = "300";
				Tracer.TracerInstance.Level = (TracerLevel)Enum.Parse(typeof(TracerLevel), Config.Instance.TraceLevel);
				Tracer.TracerInstance.FileName = "Application";
            }

            // The command only starts the worker. Calling it again is harmless because Loaded
            // checks that no worker exists yet.
            LoadedCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => Loaded());
        }

        #region Properties

        ///<summary>
        ///Gets or sets the LoadedCommand property.  
        ///</summary>
        public GalaSoft.MvvmLight.Command.RelayCommand LoadedCommand { get; set; }

        /// <summary>
        ///Gets or sets the UiKernel property.
        /// </summary>
        /// <value>
        /// The UI kernel.
        /// </value>
        public UI.Entity.KernelEntity UiKernel
        {
            get
            { 
                return this.uiKernel; 
            }
         
            set
            { 
                  this.uiKernel = value;
                  RaisePropertyChanged("UiKernel");
            }
        }

        /// <summary>
        ///Gets or sets the ScreenWidth property.
        /// </summary>
        /// <value>
        /// The width of the screen.
        /// </value>
        public string ScreenWidth 
        {
            get
            { 
                return this.screenWidth; 
            }
         
            set
            { 
                  this.screenWidth = value;
                  RaisePropertyChanged("ScreenWidth");
            }
        }

        /// <summary>
        ///Gets or sets the IsRebuild property.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is rebuild; otherwise, <c>false</c>.
        /// </value>
        public bool IsRebuild
        {
            get
            { 
                return this.isRebuild; 
            }
         
            set
            { 
                  this.isRebuild = value;
                  RaisePropertyChanged("IsRebuild");
            }
        }

        /// <summary>
        ///Gets or sets the IsDetailNeeded property.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is detail needed; otherwise, <c>false</c>.
        /// </value>
        public bool IsDetailNeeded
        {
            get
            { 
                return this.isDetailNeeded; 
            }
         
            set
            { 
                  this.isDetailNeeded = value;
                  RaisePropertyChanged("IsDetailNeeded");
            }
        }

        /// <summary>
        ///Gets or sets the LoadedItemCache property.
        /// </summary>
        /// <value> The loaded item cache.
        /// </value>
        public int LoadedItemCache
        {
            get
            { 
                return this.loadedItemCache; 
            }
         
            set
            { 
                  this.loadedItemCache = value;
                  RaisePropertyChanged("LoadedItemCache");
            }
        }

		/// <summary>
        ///Gets or sets the TotalItemsCache property.
        /// </summary>
        /// <value> The total items cache.
        /// </value>
        public int TotalItemsCache
        {
            get
            { 
                return this.totalItemsCache; 
            }
         
            set
            { 
                  this.totalItemsCache = value;
                  RaisePropertyChanged("TotalItemsCache");
            }
        }

        /// <summary>
        ///Gets or sets the Steps property.
        /// </summary>
        /// <value> The steps.
        /// </value>
        public int Steps
        {
            get
            { 
                return this.steps; 
            }
         
            set
            { 
                  this.steps = value;
                  RaisePropertyChanged("Steps");
            }
        }

        /// <summary>
        ///Gets or sets the TotalSteps property.
        /// </summary>
        /// <value> The total steps.
        /// </value>
        public int TotalSteps
        {
            get
            { 
                return this.totalSteps; 
            }
         
            set
            { 
                  this.totalSteps = value;
                  RaisePropertyChanged("TotalSteps");
            }
        }

        /// <summary>
        ///Gets or sets the StatusText property.  
        /// </summary>
        /// <value>
        /// The status text.
        /// </value>
        public string StatusText
        {
            get
            { 
                return this.statusText; 
            }
         
            set
            { 
                  this.statusText = value;
                  RaisePropertyChanged("StatusText");
            }
        }

        #endregion Properties

        #region Inherited Functions

        /// <summary>
        /// Creates the kernel helper.
        /// </summary>
        /// <returns>A new <see cref="IKernelHelper" /> item.</returns>
        protected virtual IKernelHelper CreateKernelHelper()
        {
            // Each call builds a new helper, so several are made during one load. A subclass can
            // return a test double.
            return new KernelHelper();
        }

        /// <summary>
        /// Overridable for the same reason: cache-file existence checks can be replaced in a
        /// subclass.
        /// </summary>
        protected virtual Data.IFileManager CreateFileManager()
        {
            return new Data.FileManager();
        }
        #endregion Inherited Functions

        #region Commands

        /// <summary>
        /// Handles the ProgressChanged event of the worker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //Init new kernel
            if (e.UserState != null && e.UserState.GetType() != typeof(Item) && (e.UserState.ToString() != "CACHE" || (this.IsRebuild && e.ProgressPercentage != 50)))
            {
                // This branch handles textual progress messages, not per-item "CACHE" ticks and
                // not Item payloads. On a rebuild every non-item message lands here except a
                // "CACHE" at 50.
                Steps = e.ProgressPercentage;
                StatusText = e.UserState.ToString();

                // At 50 on the first load the kernel is initialized, and a rebuild reaches this at
                // its first report. Only then is the UI kernel published, which ends the wait
                // loops in DoWork.
                if (e.ProgressPercentage == 50 || this.IsRebuild)
                {
                    // The IsDetailNeeded flag makes this happen only once. The first-run wizard
                    // clears it so that the kernel is published again after reloading.
                    if (!this.IsDetailNeeded)
                    {
						KernelSessionManager.SessionInstance.RealKernel = mveEngine.Kernel.Instance;
                        UiKernel = KernelSessionManager.SessionInstance.KernelUiEntity;
                        this.IsDetailNeeded = true;
                    }
                }
            }
            else
            {
                //Update ui & live cache if necessary.
                if (UiKernel.FlatListOfMediaItems.Count != 0 && LoadedItemCache != UiKernel.FlatListOfMediaItems.Count)
                {
                    // Counts one processed item per "CACHE" or item report, but never beyond the
                    // number of media items. With 0 items nothing is counted.
                    this.LoadedItemCache++;
                }

                // When all items are counted, every further tick advances the bar by one. It is
                // also reached straight away with an empty library, where 0 == 0.
                if (UiKernel.FlatListOfMediaItems.Count == this.LoadedItemCache)
                {
                    Steps++;
                }

                if (!this.IsRebuild)
                {
                    // Example: 12 of 40 items loaded gives LoadCache formatted with "12" and "40".
                    StatusText = string.Format(this.CreateKernelHelper().GetString("LoadCache"), this.LoadedItemCache.ToString(CultureInfo.InvariantCulture), UiKernel.FlatListOfMediaItems.Count.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    // Only ReportProgress(100) at the end of a rebuild carries 100. Per-item
                    // reports use 0, and the bar is held at 50 here.
                    if (e.ProgressPercentage != 100)
                    {
                        Steps = 50;
                        // Here UserState is taken to be an Item. A FileMediaElement sent from the
                        // no-cache rebuild branch would fail this cast.
                        StatusText = string.Format(this.CreateKernelHelper().GetString("CreateCache"), ((Item)e.UserState).Title + " " + this.LoadedItemCache.ToString(CultureInfo.InvariantCulture) + "/" + UiKernel.FlatListOfMediaItems.Count.ToString(CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        Steps = 100;
                        StatusText = this.CreateKernelHelper().GetString("RefreshTreeview");
                    }
                }
            }
        }

        /// <summary>
        /// Handles the DoWork event of the worker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (!this.IsRebuild)
                {
                    // The percentage values are protocol, not real progress: 0 starts, 50 means
                    // the kernel is ready, and 100 means done.
                    worker.ReportProgress(0, Properties.Resources.LoadingKernel);
                    CreateKernelHelper().InitKernel();

                    //Tell user we'll load cache soon
                    this.worker.ReportProgress(50, string.Format(this.CreateKernelHelper().GetString("LoadCache"), "0", "..."));

                    //kernel init is done, let's wait for the mainwindowvm to fill collection...
                    while (UiKernel == null)
					{
						// This polls until ProgressChanged on the UI thread assigns UiKernel after
						// the 50 report. It never times out.
						System.Threading.Thread.Sleep(100);
					}

                    //Clear checked items
                    this.CreateKernelHelper().ClearCheckedItems();

					// The first-run wizard can change the library, so the UI kernel is dropped and
					// rebuilt after it closes.
					if (Config.Instance.IsFirstRun)
					{
						UiKernel = null;
						IsDetailNeeded = false;
						// The wizard is a window, so it has to be shown on the UI thread. Invoke
						// blocks this worker until the dialog closes.
						this.dispatcher.Dispatcher.Invoke(new Action(() => { ConfigWizard configWizard = new ConfigWizard();
							configWizard.DataContext = new ConfigWizardVM();
							configWizard.ShowDialog();
						}));

						// reload kernel
						CreateKernelHelper().ReloadItemCollection();

						//Clear checked items
                        this.CreateKernelHelper().ClearCheckedItems();

						//Tell user we'll load cache soon
	                    this.worker.ReportProgress(50, string.Format(this.CreateKernelHelper().GetString("LoadCache"), "0", "..."));

	                    //kernel init is done, let's wait for the mainwindowvm to fill collection...
	                    while (this.UiKernel == null)
	                    {
	                        System.Threading.Thread.Sleep(100);
	                    }
                    }

                    //If kernel is empty, no need to read cache
                    if (UiKernel.FlatListOfMediaItems.Count == 0)
                    {
                        // With an empty library a single tick is sent so the status still updates.
                        // The loop below then does nothing.
                        worker.ReportProgress(0, "CACHE");
                    }

                    var oldVersion = UiKernel.Cache.DetectedVersion;
                    Tracer.TracerInstance.TraceInformation("Old cache version: " + oldVersion.ToString());
                    // A cache written in another format is wiped and restamped before any item
                    // file is read.
                    if (oldVersion != UiKernel.Cache.SupportedVersion)
                    {
                        Tracer.TracerInstance.TraceInformation("Supported cache version is different, the cache will be deleted");

                        CreateKernelHelper().ClearCache();
                        Kernel.SetSupportedVersionInCache();
                    }

                    //Looking for each item in Cache...
					foreach (FileMediaElement fme in UiKernel.FlatListOfMediaItems)
					{
                        // Each item's cache file is named after its Id inside the application
                        // cache folder.
                        var filepath = System.IO.Path.Combine(ApplicationPaths.AppCachePath, fme.Id.ToString());						

                        if (CreateFileManager().Exists(filepath))
						{						
							try
							{
								// Cached data is copied onto the live item, and then the UI
								// element is refreshed from it.
								var UiItemLoaded = CreateKernelHelper().LoadItemFromCache(fme.Id.ToString());
                                //Some data are not save for obvious reasons 
                                //So we copy all datas in item collection and then refresh all datas from the cache
                                CreateKernelHelper().CopyDataFromCache(Kernel.Instance.ItemCollection.FindById(fme.Id.ToString()), UiItemLoaded);

								// update ui ...								
								UiItemLoaded.CopyToMediaUiEntity(fme);
							}
							catch (System.Exception ex)
							{
								Tracer.TracerInstance.TraceError("Error loading cache for " + filepath, ex);

								// A corrupt or unreadable cache entry falls back to rebuilding
								// that item from local data.
								try
								{
									// load from data addins
                                    CreateKernelHelper().LoadLocalDataAndSaveToCache(Kernel.Instance.ItemCollection.FindById(fme.Id.ToString()));
                                    Kernel.Instance.ItemCollection.FindById(fme.Id.ToString()).CopyToMediaUiEntity(fme);
								}
								catch (Exception ex2)
								{
								    Tracer.TracerInstance.TraceError("Error loading from local data" + fme.Id, ex2);
								}
							}
							finally
							{
							    // Exactly one "CACHE" tick is sent per item, whatever the outcome,
							    // so LoadedItemCache can reach the item count.
							    worker.ReportProgress(0, "CACHE");
							}
						}
						else
						{
							try
							{
								// search and create cache ...
                                var UiItemLoaded = Kernel.Instance.ItemCollection.FindById(fme.Id.ToString());
                                    
                                CreateKernelHelper().LoadLocalDataAndSaveToCache(UiItemLoaded);							

								//Tell ui that we have found something !
								UiItemLoaded.CopyToMediaUiEntity(fme);
							}
							catch (System.Exception ex2)
							{
								Tracer.TracerInstance.TraceError("Error loading from local data" + fme.Id, ex2);
							}
							finally
							{
								worker.ReportProgress(0, "CACHE");
							}
						}
					}
					// The final report has no UserState, so it goes to the item branch. Completion
					// then sets Steps to TotalSteps.
					worker.ReportProgress(100);
				}
				else
				{
					// Order matters here: the cache is wiped, the items are reloaded from disk,
					// and then the checks are cleared, all before the UI kernel is waited on.
					CreateKernelHelper().ClearCache();
					CreateKernelHelper().ReloadItemCollection();
					CreateKernelHelper().ClearCheckedItems();

					Item item = null;
					

					//Init new kernel
					this.worker.ReportProgress(0, CreateKernelHelper().GetString("DeletingCache"));

					//kernel init is done, let's wait for the mainwindowvm to fill collection...
					while (UiKernel == null)
					{
						System.Threading.Thread.Sleep(100);
					}

					//Looking for each item in Cache...

					foreach (FileMediaElement fme in UiKernel.FlatListOfMediaItems)
					{
                        var filepath = System.IO.Path.Combine(ApplicationPaths.AppCachePath, fme.Id.ToString());						

						if (CreateFileManager().Exists(filepath))
						{						
							try
							{
								// The finally clause reports the title of the element being
								// loaded, whatever the outcome.
								item = CreateKernelHelper().LoadItemFromCache(fme.Id.ToString());
                                var newItem = Kernel.Instance.ItemCollection.FindById(fme.Id.ToString());

								// Update cache
                                CreateKernelHelper().UpdateLocalItemWithOptionsFromPlugin(newItem, item);

								// Update Ui
								newItem.CopyToMediaUiEntity(fme);
							}

							catch (System.Exception ex)
							{
								Tracer.TracerInstance.TraceError("Error loading cache for " + filepath, ex);

								try
								{
                                    var newItem = Kernel.Instance.ItemCollection.FindById(fme.Id.ToString());
									// load from data addins
                                    CreateKernelHelper().LoadLocalDataAndSaveToCache(newItem);

									// Update UI
									newItem.CopyToMediaUiEntity(fme);
								}
								catch (Exception ex2)
								{
								    Tracer.TracerInstance.TraceError("Error loading from local data" + fme.Id, ex2);
								}

								// The fallback path skips the rest of this iteration. The finally
								// clause still runs and reports.
								continue;
							}
							finally
							{
								worker.ReportProgress(0, fme.Title);
							}
						}
						else
						{
                            var newItem = Kernel.Instance.ItemCollection.FindById(fme.Id.ToString());

							// search and create cache ...
                            CreateKernelHelper().LoadLocalDataAndSaveToCache(newItem);

							// Update UI
							newItem.CopyToMediaUiEntity(fme);

							worker.ReportProgress(0, fme as object);
						}

					}
                  
					worker.ReportProgress(100);
					// Refreshing runs after the 100 report, so the tree is refreshed while the
					// status already reads "RefreshTreeview".
					CreateKernelHelper().RefreshData();	
				}
			}
			catch (Exception ex)
			{
				Tracer.TracerInstance.TraceError("Error in splash screnn vm", ex);
				// The exception is rethrown so that RunWorkerCompleted receives it in e.Error and
				// shows a message box instead of closing the splash.
				throw;
			}
		}

		///<summary>
		/// Handles the RunWorkerCompleted event of the worker control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
		private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Steps = TotalSteps;

                if (!this.IsRebuild)
                {
                    // The main window is opened only on the first start. A rebuild returns to the
                    // window that is already open.
                    Messenger.Default.Send<OpenWindowMessage>(new OpenWindowMessage() { WindowToOpen = MetaVideoEditorEvolved.Messages.WindowType.MainWindow });
                }

                Messenger.Default.Send<CloseMessage>(new CloseMessage() { WindowToClose = MetaVideoEditorEvolved.Messages.WindowType.SplashScreen });
            }
            else
            {
                System.Windows.MessageBox.Show(e.Error.ToString(), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Loadeds this instance.
        /// </summary>
        private void Loaded()
        {
            // The guard makes sure the view's Loaded event starts one worker per splash instance,
            // even if it fires more than once.
            if (worker == null)
            {
                worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;

                worker.DoWork += (object sender, DoWorkEventArgs e) => worker_DoWork(sender, e);
                worker.ProgressChanged += (sender, e) => worker_ProgressChanged(sender, e);
                worker.RunWorkerCompleted += (sender, e) => worker_RunWorkerCompleted(sender, e);

                worker.RunWorkerAsync();
            }
        }

        #endregion Commands
    }
}
