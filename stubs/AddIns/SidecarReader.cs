// Stand-in for the reader add-ins that the program loads: it reads the item's XML sidecar.
namespace MetaVideoEditorEvolved.AddIns
{
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using Engine;
    using Engine.Entity;
    using mveEngine;

    /// <summary>
    /// Reads the asked metadata from the sidecar &lt;item path&gt;.xml, an Item as XML.
    /// </summary>
    public class SidecarReader : IAddInReader
    {
        public string Name
        {
            get { return "Sidecar reader"; }
        }

        public void ShowOption()
        {
            MessageBox.Show("Reads the metadata of each item from <item path>.xml beside it.", this.Name);
        }

        public void Read(Item item, List<AddInProperty> properties)
        {
            if (File.Exists(item.Path + ".xml"))
            {
                item.CopyDataFrom(Item.FromFile(item.Path + ".xml"), properties, false);
            }
        }
    }
}
