/*
 * Builds the code model objects that Visual Studio automation asks for: a SimpleFileCodeModel for
 * each project item and a UcProjectCodeModel for each project. The project model answers only
 * identity questions: its DTE, its parent project, its language name and its case sensitivity.
 * Every member that would add, remove, look up or enumerate code elements throws
 * NotSupportedException.
 */
using System;
using System.CodeDom.Compiler;

using EnvDTE;
using VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.UcCodeModel
{
    /// <summary>
    /// Factory to create code model objects that provide access to user code information.
    /// </summary>
    public static class CodeModelFactory
    {
        /// <summary>
        /// Takes the DTE from the item itself and passes it to the four-argument overload, so item
        /// is checked here first because reading item.DTE on null would fail before the overload's
        /// own check.
        /// </summary>
        public static FileCodeModel CreateFileCodeModel(ProjectItem item, CodeDomProvider provider, string filename)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            return CreateFileCodeModel(item.DTE, item, provider, filename);
        }

        /// <summary>
        /// Returns a new SimpleFileCodeModel built from dte and item, a fresh one on each call; a
        /// null item throws ArgumentNullException, while dte is passed through unchecked.
        /// </summary>
        public static FileCodeModel CreateFileCodeModel(DTE dte, ProjectItem item, CodeDomProvider provider, string filename)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            return new SimpleFileCodeModel(dte, item);
        }

        /// <summary>
        /// The project is stored as given with no null check and is only dereferenced later, when
        /// DTE is read.
        /// </summary>
        public static CodeModel CreateProjectCodeModel(Project project)
        {
            return new UcProjectCodeModel(project);
        }
    }

    class UcProjectCodeModel : CodeModel
    {
        private Project _parent;

        public UcProjectCodeModel(Project project)
        {
            Parent = project;
        }

        /// <summary>
        /// Read through Parent on every access, so it follows whatever project Parent holds at that
        /// moment.
        /// </summary>
        public DTE DTE
        {
            get
            {
                return Parent.DTE;
            }
        }

        public bool IsCaseSensitive
        {
            get
            {
                return false;
            }
        }

        public string Language
        {
            get
            {
                return "UnrealScript";
            }
        }

        /// <summary>
        /// The constructor assigns through this setter, so the field and the property always hold
        /// the same value.
        /// </summary>
        public Project Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// This and every Add member below, along with CodeElements, CodeTypeFromFullName,
        /// CreateCodeTypeRef, IsValidID and Remove, throws NotSupportedException, so the model
        /// cannot be used to edit or browse code.
        /// </summary>
        public CodeAttribute AddAttribute(string Name, object Location, string Value, object Position)
        {
            throw new NotSupportedException();
        }

        public CodeClass AddClass(string Name, object Location, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access)
        {
            throw new NotSupportedException();
        }

        public CodeDelegate AddDelegate(string Name, object Location, object Type, object Position, vsCMAccess Access)
        {
            throw new NotSupportedException();
        }

        public CodeEnum AddEnum(string Name, object Location, object Position, object Bases, vsCMAccess Access)
        {
            throw new NotSupportedException();
        }

        public CodeFunction AddFunction(string Name, object Location, vsCMFunction Kind, object Type, object Position, vsCMAccess Access)
        {
            throw new NotSupportedException();
        }

        public CodeInterface AddInterface(string Name, object Location, object Position, object Bases, vsCMAccess Access)
        {
            throw new NotSupportedException();
        }

        public CodeNamespace AddNamespace(string Name, object Location, object Position)
        {
            throw new NotSupportedException();
        }

        public CodeStruct AddStruct(string Name, object Location, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access)
        {
            throw new NotSupportedException();
        }

        public CodeVariable AddVariable(string Name, object Location, object Type, object Position, vsCMAccess Access)
        {
            throw new NotSupportedException();
        }

        public CodeElements CodeElements
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public CodeType CodeTypeFromFullName(string Name)
        {
            throw new NotSupportedException();
        }

        public CodeTypeRef CreateCodeTypeRef(object Type)
        {
            throw new NotSupportedException();
        }

        public bool IsValidID(string Name)
        {
            throw new NotSupportedException();
        }

        public void Remove(object Element)
        {
            throw new NotSupportedException();
        }
    }
}
