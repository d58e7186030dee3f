// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): the small enums and the
// browse objects that the project system names.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Package
{
    /// <summary>The MSBuild item types that a file node can have.</summary>
    public enum BuildAction
    {
        None,
        Compile,
        Content,
        EmbeddedResource,
        Config,
        ConfigTemplate,
        Localization
    }

    /// <summary>The OLECMDF flags a node reports for a command.</summary>
    [Flags]
    public enum QueryStatusResult
    {
        NOTSUPPORTED = 0,
        SUPPORTED = 1,
        ENABLED = 2,
        LATCHED = 4,
        NINCHED = 8,
        INVISIBLE = 16
    }

    public static class ProjectFileConstants
    {
        public const string Include = "Include";
        public const string Folder = "Folder";
    }

    /// <summary>The browse object (Properties window) of a file node.</summary>
    [ComVisible(true), Guid("5A1F0A6E-6C0B-4E43-9E55-2B7C3D1F0B11")]
    public class FileNodeProperties
    {
        private readonly FileNode _node;

        public FileNodeProperties(FileNode node)
        {
            _node = node;
        }

        public string FileName
        {
            get { return Path.GetFileName(_node.Url); }
        }

        public string FullPath
        {
            get { return _node.Url; }
        }

        public string BuildAction
        {
            get { return _node.ItemNode.ItemName; }
        }
    }

    /// <summary>The browse object (Properties window) of a folder node.</summary>
    [ComVisible(true), Guid("8E3C2B7D-4F21-4C6A-A0D9-6B5E1C9F3A22")]
    public class FolderNodeProperties
    {
        private readonly FolderNode _node;

        public FolderNodeProperties(FolderNode node)
        {
            _node = node;
        }

        public string FolderName
        {
            get { return _node.Caption; }
        }

        public string FullPath
        {
            get { return _node.Url; }
        }
    }
}
