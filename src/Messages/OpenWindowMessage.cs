namespace MetaVideoEditorEvolved.Messages
{
    /// <summary>
    /// Message class for when the an open window message is trigged
    /// </summary>
    public class OpenWindowMessage
    {
        private WindowType windowToOpen;
        /// <summary>
        /// Gets or sets the window to open.
        /// </summary>
        /// <value>The window to open.</value>
        public WindowType WindowToOpen
        {
            // Receivers compare this value; SplahScreen opens a new main window only for
            // WindowType.MainWindow.
            get { return windowToOpen; }
            set { windowToOpen = value; }
        }
    }
}
