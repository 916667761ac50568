namespace MetaVideoEditorEvolved.Engine.Entity
{
    /// <summary>
    /// The metadata that an add-in can read, search or save: one per tab of the main window.
    /// </summary>
    public enum AddInProperty
    {
        Title,
        Overview,
        Actors,
        Crew,
        Posters,
        Backdrops,
        Banners,
        Trailers
    }
}
