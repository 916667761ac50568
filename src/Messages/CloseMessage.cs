namespace MetaVideoEditorEvolved.Messages
{
    /// <summary>
    /// The windows that messages open or close.
    /// </summary>
    public enum WindowType
    {
        MainWindow,
        SplashScreen,
        Search,
        MultiAutoSearch,
        SettingsWindow,
        CreateMediaFolderWindow,
        ConfigWizard
    }

    /// <summary>
    /// Message class for when a window has to close
    /// </summary>
    public class CloseMessage
    {
        /// <summary>
        /// Gets or sets the window to close.
        /// </summary>
        public WindowType WindowToClose { get; set; }
    }
}
