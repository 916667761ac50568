namespace MetaVideoEditorEvolved.Entity
{
    /// <summary>
    /// A video file and the folder of its own that it is to be moved into.
    /// </summary>
    public class CreateMediaFolderItem
    {
        public string FilePath { get; set; }

        public string FolderPath { get; set; }
    }
}
