namespace MetaVideoEditorEvolved.Engine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using Entity;
    using mveEngine;

    /// <summary>
    /// Finds the add-ins of one contract in the AddIns folder and keeps their configuration.
    /// </summary>
    /// <typeparam name="T">The add-in contract.</typeparam>
    public abstract class AddInManager<T> where T : class, IAddIn
    {
        protected AddInManager()
        {
            this.AddIns = new List<AddInInformation>();
            if (Directory.Exists(ApplicationPaths.AppAddInsPath))
            {
                foreach (string file in Directory.GetFiles(ApplicationPaths.AppAddInsPath, "*.dll").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    foreach (Type type in Assembly.LoadFrom(file).GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t)))
                    {
                        var addIn = (T)Activator.CreateInstance(type);
                        this.AddIns.Add(new AddInInformation { Name = addIn.Name, AddIn = addIn });
                    }
                }
            }

            this.LoadAllConfigurationFileAddIn();
        }

        /// <summary>
        /// Gets the add-ins found.
        /// </summary>
        public List<AddInInformation> AddIns { get; private set; }

        private string ConfigurationFile
        {
            get { return Path.Combine(ApplicationPaths.AppDataPath, typeof(T).Name + ".xml"); }
        }

        /// <summary>
        /// Shows the options of an add-in.
        /// </summary>
        public void ShowOption(AddInInformation addIn)
        {
            addIn.AddIn.ShowOption();
        }

        /// <summary>
        /// Writes the Index and RetrieveProperty of each add-in, by name.
        /// </summary>
        public void SaveAllConfiguration()
        {
            Directory.CreateDirectory(ApplicationPaths.AppDataPath);
            new XDocument(new XElement("AddIns", this.AddIns.Select(a => new XElement(
                "AddIn",
                new XAttribute("Name", a.Name),
                new XAttribute("Index", a.Index),
                a.RetrieveProperty.Select(p => new XElement("Property", p)))))).Save(this.ConfigurationFile);
        }

        /// <summary>
        /// Reads the configuration back onto the add-ins; without a file each add-in keeps its
        /// discovery order and is asked for every property.
        /// </summary>
        public void LoadAllConfigurationFileAddIn()
        {
            var saved = File.Exists(this.ConfigurationFile) ? XDocument.Load(this.ConfigurationFile).Root.Elements("AddIn").ToList() : new List<XElement>();
            for (int i = 0; i < this.AddIns.Count; i++)
            {
                var addIn = this.AddIns[i];
                var element = saved.FirstOrDefault(e => (string)e.Attribute("Name") == addIn.Name);
                addIn.Index = element == null ? i : (int)element.Attribute("Index");
                addIn.RetrieveProperty = element == null
                    ? Enum.GetValues(typeof(AddInProperty)).Cast<AddInProperty>().ToList()
                    : element.Elements("Property").Select(p => (AddInProperty)Enum.Parse(typeof(AddInProperty), p.Value)).ToList();
            }
        }

        /// <summary>
        /// Runs an action on each add-in in Index order, with the properties it is asked for.
        /// </summary>
        protected void RunInOrder(Action<T, List<AddInProperty>> action)
        {
            foreach (var addIn in this.AddIns.OrderBy(a => a.Index).ToList())
            {
                action((T)addIn.AddIn, addIn.RetrieveProperty);
            }
        }
    }

    /// <summary>
    /// The reader add-ins.
    /// </summary>
    public class AddInReaderManager : AddInManager<IAddInReader>
    {
        private static AddInReaderManager current;

        public static AddInReaderManager Current
        {
            get { return current ?? (current = new AddInReaderManager()); }
        }

        /// <summary>
        /// Has each reader read the item.
        /// </summary>
        public void Read(Item item)
        {
            this.RunInOrder((reader, properties) => reader.Read(item, properties));
        }
    }

    /// <summary>
    /// The provider add-ins.
    /// </summary>
    public class AddInProviderManager : AddInManager<IAddInProvider>
    {
        private static AddInProviderManager current;

        public static AddInProviderManager Current
        {
            get { return current ?? (current = new AddInProviderManager()); }
        }

        /// <summary>
        /// Searches every provider by title.
        /// </summary>
        /// <returns>The results of all providers, in their order.</returns>
        public List<Item> Search(string title)
        {
            var results = new List<Item>();
            this.RunInOrder((provider, properties) => results.AddRange(provider.Search(title, properties)));
            return results;
        }
    }

    /// <summary>
    /// The saver add-ins.
    /// </summary>
    public class AddInSaverManager : AddInManager<IAddInSaver>
    {
        private static AddInSaverManager current;

        public static AddInSaverManager Current
        {
            get { return current ?? (current = new AddInSaverManager()); }
        }

        /// <summary>
        /// Has each saver save the item.
        /// </summary>
        public void Save(Item item)
        {
            this.RunInOrder((saver, properties) => saver.Save(item, properties));
        }
    }
}
