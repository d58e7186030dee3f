/*
 * Builds file-type labels and extension lists. A FileFormat makes sure its extension starts with a
 * dot and labels itself "<name> Files (<ext>)". A FileFormatGroup combines any IFileFormat values
 * into one sorted, semicolon-separated list and labels itself in a "label|extensions" form.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Antlr.VisualStudio.Package
{
    public interface IFileFormat
    {
        string Name { get; }
        string Extension { get; }
    }
    
    public class FileFormat : IFileFormat
    {
        public FileFormat(string name, string extension)
        {
            // Example: ("Grammar", "g") gives Extension ".g" and Name "Grammar Files (.g)". An
            // extension that already starts with a dot is kept as it is.
            if (!extension.StartsWith("."))
                extension = "." + extension;

            Extension = extension;
            Name = string.Format("{0} Files ({1})", name, Extension);
        }

        public string Name { get; set; }
        public string Extension { get; set; }

        public static FileFormat AllFiles
        {
            // Each read returns a new instance named "All Files (.*)".
            get { return new FileFormat("All", ".*"); }
        }
    }

    public class FileFormatGroup : IFileFormat
    {
        private string _name;
        public FileFormatGroup() : this(string.Empty, Enumerable.Empty<IFileFormat>())
        {}
        public FileFormatGroup(string name, params IFileFormat[] formats)
            : this(name, (IEnumerable<IFileFormat>)formats)
        {}
        public FileFormatGroup(string name, IEnumerable<IFileFormat> formats)
        {
            _name = name;
            Formats = formats;
        }

        public IEnumerable<IFileFormat> Formats { get; set; }

        public string Name
        {
            get
            {
                // A name that already ends in "Files" does not get the word twice.
                string name = _name.EndsWith("Files") ? _name : _name + " Files";
                return string.Format("{0} ({1})|{1}", name, Extension);
            }
        }
        public string Extension
        {
            get
            {
                // Extensions are sorted as strings before joining. Formats .g and .cs give
                // ".cs;.g", so a group named "ANTLR" is labelled "ANTLR Files (.cs;.g)|.cs;.g".
                return string.Join(";",
                    (from format in Formats
                     orderby format.Extension
                     select format.Extension).ToArray());                     
            }
        }
    }
}
