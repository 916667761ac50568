namespace MetaVideoEditorEvolved.Engine.Entity
{
    using System.Collections.Generic;

    /// <summary>
    /// An add-in found in the AddIns folder and its configuration: its place in the running order
    /// and the metadata it is asked for.
    /// </summary>
    public class AddInInformation
    {
        public string Name { get; set; }

        public int Index { get; set; }

        public List<AddInProperty> RetrieveProperty { get; set; }

        public IAddIn AddIn { get; set; }
    }
}
