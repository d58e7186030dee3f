/*
 * Provides a file-level EnvDTE code model for an UnrealScript project item, built from UcCache
 * rather than by parsing the file. The item's name without its extension is resolved as a type in
 * the cache. The types recorded for that type's file are then wrapped as code elements. The result
 * is kept until Synchronize clears it, so the next CodeElements read rebuilds the list. Editing,
 * batching and point-lookup members throw NotImplementedException, leaving the model read-only.
 */
using System.IO;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    public class SimpleFileCodeModel : FileCodeModel2
    {
        private readonly DTE _dte;
        private readonly ProjectItem _parent;
        /// <summary>
        /// Built lazily by CodeElements and discarded by Synchronize; null means not yet built or
        /// invalidated.
        /// </summary>
        private CodeElements _elements;

        public SimpleFileCodeModel(DTE dte, ProjectItem parent)
        {
            _dte = dte;
            _parent = parent;
        }

        /// <summary>
        /// Hidden from the debugger, so inspecting the object does not trigger the cache lookup in
        /// the getter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public CodeElements CodeElements
        {
            get
            {
                // Builds only on the first successful access; later reads return the same
                // collection until Synchronize resets it.
                if (_elements == null)
                {
                    // Relies on the file name matching a type name: for an item named Pawn.uc the
                    // lookup is for type Pawn.
                    var cachedInfo = UcCache.ResolveType(Path.GetFileNameWithoutExtension(Parent.Name));
                    if (cachedInfo == null)
                        return new SimpleCodeElementCollection(DTE, this);

                    var elements = new SimpleCodeElementCollection(DTE, this);
                    // Scopes for the whole file are filtered to UcCachedType, so a file holding
                    // several types yields one element for each type the factory wraps.
                    foreach (var child in UcCache.GetScopesForFile(cachedInfo.Filename).OfType<UcCachedType>())
                    {
                        CodeElement newElement = SimpleCodeElementFactory.GetCodeElementForCachedElement(DTE, elements, child);
                        // The factory may return null for a type it cannot wrap; such types are
                        // left out.
                        if (newElement != null)
                            elements.Add(newElement);
                    }

                    // Stored only after the loop finishes, so an exception while building leaves
                    // the field null and the next read starts over.
                    _elements = elements;
                }

                return _elements;
            }
        }

        public DTE DTE
        {
            get { return _dte; }
        }

        public string Language
        {
            get { return "UnrealScript"; }
        }

        public ProjectItem Parent
        {
            get { return _parent; }
        }

        public bool IsBatchOpen
        {
            get { throw new System.NotImplementedException(); }
        }

        public vsCMParseStatus ParseStatus
        {
            get { throw new System.NotImplementedException(); }
        }

        public CodeAttribute AddAttribute(string Name, string Value, object Position)
        {
            throw new System.NotImplementedException();
        }

        public CodeClass AddClass(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access)
        {
            throw new System.NotImplementedException();
        }

        public CodeDelegate AddDelegate(string Name, object Type, object Position, vsCMAccess Access)
        {
            throw new System.NotImplementedException();
        }

        public CodeEnum AddEnum(string Name, object Position, object Bases, vsCMAccess Access)
        {
            throw new System.NotImplementedException();
        }

        public CodeFunction AddFunction(string Name, vsCMFunction Kind, object Type, object Position, vsCMAccess Access)
        {
            throw new System.NotImplementedException();
        }

        public CodeInterface AddInterface(string Name, object Position, object Bases, vsCMAccess Access)
        {
            throw new System.NotImplementedException();
        }

        public CodeNamespace AddNamespace(string Name, object Position)
        {
            throw new System.NotImplementedException();
        }

        public CodeStruct AddStruct(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access)
        {
            throw new System.NotImplementedException();
        }

        public CodeVariable AddVariable(string Name, object Type, object Position, vsCMAccess Access)
        {
            throw new System.NotImplementedException();
        }

        public CodeElement CodeElementFromPoint(TextPoint Point, vsCMElement Scope)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(object Element)
        {
            throw new System.NotImplementedException();
        }

        public CodeImport AddImport(string Name, object Position, string Alias)
        {
            throw new System.NotImplementedException();
        }

        public void BeginBatch()
        {
            throw new System.NotImplementedException();
        }

        public CodeElement ElementFromID(string ID)
        {
            throw new System.NotImplementedException();
        }

        public void EndBatch()
        {
            throw new System.NotImplementedException();
        }

        public void Synchronize()
        {
            // Only invalidates; the rebuild happens on the next CodeElements read.
            _elements = null;
        }
    }
}
