// Stand-in for the provider add-ins that the program loads: it searches a local catalogue file
// instead of an online service.
namespace MetaVideoEditorEvolved.AddIns
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Engine;
    using Engine.Entity;
    using mveEngine;

    /// <summary>
    /// Searches Catalogue.xml, a list of Items as XML in the application data folder, for the
    /// titles that contain the query, ignoring case.
    /// </summary>
    public class CatalogueProvider : IAddInProvider
    {
        private static string CatalogueFile
        {
            get { return Path.Combine(ApplicationPaths.AppDataPath, "Catalogue.xml"); }
        }

        public string Name
        {
            get { return "Catalogue provider"; }
        }

        public void ShowOption()
        {
            MessageBox.Show("Searches " + CatalogueFile, this.Name);
        }

        public List<Item> Search(string title, List<AddInProperty> properties)
        {
            if (!File.Exists(CatalogueFile))
            {
                return new List<Item>();
            }

            using (var stream = File.OpenRead(CatalogueFile))
            {
                return ((List<Item>)new XmlSerializer(typeof(List<Item>)).Deserialize(stream))
                    .Where(entry => entry.Title != null && entry.Title.IndexOf(title, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(entry =>
                    {
                        var result = new Item { Url = entry.Url };
                        result.CopyDataFrom(entry, properties, false);
                        return result;
                    })
                    .ToList();
            }
        }
    }
}
