namespace MetaVideoEditorEvolved.UI
{
    /// <summary>
    /// Made on the UI thread, so that its Dispatcher runs work there, such as the first-run wizard.
    /// </summary>
    public class Dispatcher : System.Windows.Threading.DispatcherObject
    {
    }
}
