namespace MetaVideoEditorEvolved.Engine
{
    using System.Collections.Generic;
    using Entity;
    using mveEngine;

    /// <summary>
    /// What every add-in has.
    /// </summary>
    public interface IAddIn
    {
        string Name { get; }

        /// <summary>
        /// Shows the add-in's own options.
        /// </summary>
        void ShowOption();
    }

    /// <summary>
    /// An add-in that reads the local metadata of an item.
    /// </summary>
    public interface IAddInReader : IAddIn
    {
        void Read(Item item, List<AddInProperty> properties);
    }

    /// <summary>
    /// An add-in that searches metadata by title.
    /// </summary>
    public interface IAddInProvider : IAddIn
    {
        List<Item> Search(string title, List<AddInProperty> properties);
    }

    /// <summary>
    /// An add-in that saves the metadata of an item.
    /// </summary>
    public interface IAddInSaver : IAddIn
    {
        void Save(Item item, List<AddInProperty> properties);
    }
}
