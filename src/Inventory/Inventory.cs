/*
 * Maps an inventory XML document to objects and back with XmlSerializer. The root holds legal
 * texts, a tree of modules whose File, Registry and Command elements become typed components, and
 * option sets whose options point at modules by Id. Load and Save share one serializer, and Save
 * creates the target's folder before writing.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Components;

namespace SyreVan.Deployment.Model
{
    /// <summary>
    /// What an update server offers, or (the installed inventory) what is installed: modules with
    /// their components, the option sets that offer them, and legal texts.
    /// </summary>
    [XmlRoot("Inventory")]
    public class Inventory
    {
        /// <summary>
        /// Built once for the whole type and reused, since constructing an XmlSerializer is costly.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Inventory));

        /// <summary>
        /// The wizard's check reads this as a System.Version, and when it is left empty no minimum
        /// applies.
        /// </summary>
        [XmlAttribute]
        public string MinimumInstallerVersion { get; set; }

        [XmlAttribute]
        public string InstallersUrl { get; set; }

        [XmlElement("LegalText")]
        public List<LegalText> LegalTexts { get; set; } = new List<LegalText>();

        [XmlElement("Module")]
        public List<Module> Modules { get; set; } = new List<Module>();

        [XmlElement("OptionSet")]
        public List<OptionSet> OptionSets { get; set; } = new List<OptionSet>();

        public static Inventory Load(string path)
        {
            using (var stream = File.OpenRead(path))
                return (Inventory)Serializer.Deserialize(stream);
        }

        public void Save(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
                Serializer.Serialize(stream, this);
        }
    }

    public class Module
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// Each element name selects a subclass, so mixed File, Registry and Command elements keep
        /// their document order in one list.
        /// </summary>
        [XmlElement("File", typeof(FileComponent))]
        [XmlElement("Registry", typeof(RegistryComponent))]
        [XmlElement("Command", typeof(CommandComponent))]
        public List<Component> Components { get; set; } = new List<Component>();

        [XmlElement("Module")]
        public List<Module> Modules { get; set; } = new List<Module>();
    }

    public class OptionSet
    {
        [XmlAttribute]
        public string Text { get; set; }

        [XmlElement("Option")]
        public List<Option> Options { get; set; } = new List<Option>();
    }

    public class Option
    {
        [XmlAttribute]
        public string Text { get; set; }

        [XmlAttribute("Optional")]
        public bool IsOptional { get; set; }

        [XmlAttribute("Default")]
        public bool IsDefault { get; set; }

        /// <summary>
        /// An Option element without a Visible attribute keeps this initializer, so options are
        /// visible unless the document says otherwise.
        /// </summary>
        [XmlAttribute("Visible")]
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// These Ids are matched against modules at any depth of the tree, nested ones included.
        /// </summary>
        [XmlElement("ModuleReference")]
        public List<ModuleReference> ModuleReferences { get; set; } = new List<ModuleReference>();
    }

    public class ModuleReference
    {
        [XmlAttribute]
        public string Id { get; set; }
    }
}
