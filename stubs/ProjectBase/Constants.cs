// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): the small enums, command
// groups and helpers that the project system names.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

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

    public static class VsMenus
    {
        public static readonly Guid guidStandardCommandSet97 = VSConstants.GUID_VSStandardCommandSet97;
        public static readonly Guid guidStandardCommandSet2K = VSConstants.VSStd2K;
    }

    public static class ProjectFileConstants
    {
        public const string Include = "Include";
        public const string Folder = "Folder";
    }

    public static class PackageUtilities
    {
        /// <summary>
        /// A rooted path comes back relative to <paramref name="baseUrl"/>; any other path is returned as given.
        /// </summary>
        public static string MakeRelativeIfRooted(string path, Url baseUrl)
        {
            if (String.IsNullOrEmpty(path) || !Path.IsPathRooted(path))
                return path;

            return baseUrl.MakeRelative(new Url(path));
        }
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
