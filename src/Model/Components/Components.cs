using System.Xml.Serialization;
using Microsoft.Win32;

namespace SyreVan.Deployment.Client.Model.Components
{
    /// <summary>One thing a module installs. X64 picks the 64-bit view where there are two.</summary>
    public abstract class Component
    {
        [XmlAttribute]
        public bool X64 { get; set; }
    }

    /// <summary>A file copied from the staging folder (Source) to the working folder (Target).</summary>
    public class FileComponent : Component
    {
        [XmlAttribute]
        public string Source { get; set; }

        [XmlAttribute]
        public string Target { get; set; }

        [XmlAttribute]
        public long Size { get; set; }
    }

    /// <summary>A registry value; Root is a hive's name such as HKEY_CURRENT_USER.</summary>
    public class RegistryComponent : Component
    {
        [XmlAttribute]
        public string Root { get; set; }

        [XmlAttribute]
        public string Key { get; set; }

        [XmlAttribute]
        public string Field { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        [XmlAttribute]
        public RegistryValueKind ValueKind { get; set; } = RegistryValueKind.String;
    }

    /// <summary>A program run while installing; a relative FileName is below the working folder.</summary>
    public class CommandComponent : Component
    {
        [XmlAttribute]
        public string FileName { get; set; }

        [XmlAttribute]
        public string Arguments { get; set; }

        [XmlAttribute]
        public bool ShowWindow { get; set; }
    }
}
