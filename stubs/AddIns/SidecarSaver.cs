// Stand-in for the saver add-ins that the program loads: it writes the item's XML sidecar.
namespace MetaVideoEditorEvolved.AddIns
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Engine;
    using Engine.Entity;
    using mveEngine;

    /// <summary>
    /// Writes the asked metadata to the sidecar &lt;item path&gt;.xml, in the form the reader reads.
    /// </summary>
    public class SidecarSaver : IAddInSaver
    {
        public string Name
        {
            get { return "Sidecar saver"; }
        }

        public void ShowOption()
        {
            MessageBox.Show("Writes the metadata of each item to <item path>.xml beside it.", this.Name);
        }

        public void Save(Item item, List<AddInProperty> properties)
        {
            var sidecar = new Item { Id = item.Id };
            sidecar.CopyDataFrom(item, properties, false);
            sidecar.ToFile(item.Path + ".xml");
        }
    }
}
