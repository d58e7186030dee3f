using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Antlr.VisualStudio.Package;
using ExceptionExtensions = Pimp.VisualStudio.Utility.Extensions.ExceptionExtensions;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility;

#pragma warning disable 0618
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// Holds the script keyword sets, grouped by category name. They come from the built-in
    /// ScriptModifiers resource plus an optional Core\ScriptModifiers.xml in the solution
    /// directory. The sets are rebuilt whenever a solution or project finishes opening.
    /// </summary>
    public class UcKeywordConfig
    {
        private readonly SolutionReloadListener _reloadListener;
        /// <summary>
        /// Maps each category name from the XML to its keyword set. The dictionary is keyed
        /// case-sensitively, so a category spelled "Function" would not be found by the "function"
        /// lookups below. The keyword sets inside it compare case-insensitively.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> _keywords;
        private HashSet<string> _baseKeywords;
        private HashSet<string> _macroKeywords;
        private HashSet<string> _functionKeywords;
        private HashSet<string> _cppKeywords;

        private KeywordDeclarations _baseKeywordDeclarations;
        private KeywordDeclarations _functionKeywordDeclarations;
        private MacroDeclarations _macroDeclarations;
        private OperatorDeclarations _operatorDeclarations;

        /// <summary>
        /// Shared fallback returned when a category is absent. It is a zero-length array, so any
        /// attempt to add to it through ICollection throws rather than changing shared state.
        /// </summary>
        private static readonly string[] EmptyKeywords = new string[0];

        public UcKeywordConfig(UnrealScriptLanguageProviderPackage package)
        {
            // The listener is registered before the first Reload, so later solution opens rebuild
            // the sets automatically.
            _reloadListener = new SolutionReloadListener(new ServiceProvider(VSServices.OleServiceProvider), this);
            package.SolutionListeners.Add(_reloadListener);
            _keywords = new Dictionary<string, HashSet<string>>();
            // Builds the sets from the built-in list straight away. If no solution is open yet,
            // only the built-in keywords are available until the listener fires.
            Reload();
        }

        /// <summary>
        /// Gets the words introducing a block of native code.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of strings containing all keywords introducing a block of native code.
        /// </value>
        public ICollection<string> ClassCppText
        {
            // Each category getter reads _keywords without taking the lock. A read during a reload
            // can briefly see a missing or partly filled category and fall back to EmptyKeywords.
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("cpptext", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the words introducing a block of native code.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of strings containing all keywords introducing a block of native code.
        /// </value>
        public ICollection<string> StructCppText
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("structcpptext", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the keywords introducing a function.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of strings containing all keywords introducing a function.
        /// </value>
        public ICollection<string> FunctionModifiers
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("function", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the keywords introducing a variable.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of keywords that may occur before declaring a variable.
        /// </value>
        public ICollection<string> VarModifiers
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("var", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the keywords permitted in the argument list in a function definition.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of keywords permitted in the argument list of a function definition.
        /// </value>
        public ICollection<string> ParameterModifiers
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("parameter", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the keywords introducing a state declaration.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of keywords that may occur before declaring a state.
        /// </value>
        public ICollection<string> StateModifiers
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("state", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the keywords introducing a struct declaration.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of keywords that may occur before declaring a struct.
        /// </value>
        public ICollection<string> StructModifiers
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("struct", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the keywords introducing a class declaration.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of keywords that may occur before declaring a class.
        /// </value>
        public ICollection<string> ClassModifiers
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("class", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets all keywords that introduce a data type.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of keywords that may occur before declaring any variable.
        /// </value>
        public ICollection<string> TypeModifiers
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("type", out keywords))
                    return keywords;
                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the keywords introducing a variable declaration of some kind.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of strings containing all keywords introducing a variable.
        /// </value>
        public ICollection<string> Declarations
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("declarations", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the language's special keywords.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of strings containing all special keywords.
        /// </value>
        public ICollection<string> Special
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("special", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the language's operators.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of strings describing operators.
        /// </value>
        public ICollection<string> Operators
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("operators", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the language's primitives.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of strings describing primitives.
        /// </value>
        public ICollection<string> Primitives
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("primitives", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the language's literal values.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of strings describing literal values.
        /// </value>
        public ICollection<string> Literals
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("literals", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Gets the language's statements.
        /// </summary>
        /// <value>
        /// The <see cref="ICollection{T}" /> of strings describing statements.
        /// </value>
        public ICollection<string> Statements
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("statements", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        public ICollection<string> CppKeywords
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("cppkeywords", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        public ICollection<string> CppDirectives
        {
            get
            {
                HashSet<string> keywords;
                if (_keywords.TryGetValue("cppdirectives", out keywords))
                    return keywords;

                return EmptyKeywords;
            }
        }

        /// <summary>
        /// Derived union sets are replaced as whole objects by ReloadModifiers and are never
        /// changed afterwards. The null fallback only applies before the first successful reload.
        /// </summary>
        public ICollection<string> BaseKeywords
        {
            get
            {
                ICollection<string> keywords = _baseKeywords;
                return keywords ?? EmptyKeywords;
            }
        }

        public ICollection<string> MacroKeywords
        {
            get
            {
                ICollection<string> keywords = _macroKeywords;
                return keywords ?? EmptyKeywords;
            }
        }

        public ICollection<string> FunctionKeywords
        {
            get
            {
                ICollection<string> keywords = _functionKeywords;
                return keywords ?? EmptyKeywords;
            }
        }

        public ICollection<string> AllCppKeywords
        {
            get
            {
                ICollection<string> keywords = _cppKeywords;
                return keywords ?? EmptyKeywords;
            }
        }

        public KeywordDeclarations BaseKeywordDeclarations
        {
            get
            {
                return _baseKeywordDeclarations ?? KeywordDeclarations.Empty;
            }
        }

        public KeywordDeclarations FunctionKeywordDeclarations
        {
            get
            {
                return _functionKeywordDeclarations ?? KeywordDeclarations.Empty;
            }
        }

        public MacroDeclarations MacroDeclarations
        {
            get
            {
                return _macroDeclarations ?? MacroDeclarations.Empty;
            }
        }

        public OperatorDeclarations OperatorDeclarations
        {
            get
            {
                return _operatorDeclarations ?? OperatorDeclarations.Empty;
            }
        }

        /// <summary>
        /// Loads the built-in XML, then the solution's optional XML, and merges the two. Any
        /// non-critical failure is swallowed and leaves whatever state the failed attempt produced:
        /// a malformed solution file, a missing Keywords root or a Category without a Name
        /// attribute. Because the clear happens first, that state may be empty or half filled.
        /// </summary>
        private void Reload()
        {
            try
            {
                XmlDocument baseModifiers = new XmlDocument();
                baseModifiers.LoadXml(Resources.ScriptModifiers);
                XmlDocument modifiers = null;

                string solutionDirectory, solutionFileName, userFileName;
                // The solution file is consulted only when the shell reports solution info and the
                // directory exists. Otherwise only the built-in keywords are used.
                if (ErrorHandler.Succeeded(VSServices.Solution.GetSolutionInfo(out solutionDirectory, out solutionFileName, out userFileName))
                    && !string.IsNullOrEmpty(solutionDirectory) && Directory.Exists(solutionDirectory))
                {
                    string modifiersPath = Path.Combine(solutionDirectory, "Core\\ScriptModifiers.xml");
                    if (File.Exists(modifiersPath))
                    {
                        modifiers = new XmlDocument();
                        modifiers.Load(modifiersPath);
                    }
                }

                ReloadModifiers(baseModifiers, modifiers);
            }
            catch (Exception ex)
            {
                if (ExceptionExtensions.IsCritical(ex))
                    throw;
            }
        }

        /// <summary>
        /// Rebuilds every keyword set from scratch. The clear comes first so that categories
        /// removed from the XML disappear on reload. Keywords from both documents are unioned per
        /// category, so the solution file can add keywords but never remove built-in ones.
        /// </summary>
        private void ReloadModifiers(XmlDocument baseModifiers, XmlDocument modifiers)
        {
            lock (_keywords)
            {
                _keywords.Clear();
            }

            // First throws if the document has no top-level Keywords element. That exception is
            // caught and ignored by Reload.
            XmlNode root = baseModifiers.ChildNodes.Cast<XmlNode>().First(i => i.Name == "Keywords");
            XmlNode additional = modifiers != null ? modifiers.ChildNodes.Cast<XmlNode>().First(i => i.Name == "Keywords") : null;

            IEnumerable<XmlNode> categories = root.ChildNodes.Cast<XmlNode>();
            // Solution categories are enumerated before the built-in ones. Because each category
            // is a set, order affects only which document creates the set first, not its contents.
            if (additional != null)
                categories = additional.ChildNodes.Cast<XmlNode>().Concat(categories);

            foreach (XmlNode category in categories)
            {
                // Non-Category children such as comments or whitespace nodes are skipped.
                if(category.Name != "Category")
                    continue;

                // Category names are matched exactly against the getter keys, for example
                // "function" or "cppkeywords". A name with different casing becomes a separate,
                // unused entry.
                string categoryName = category.Attributes["Name"].Value;
                string[] keywords = category.ChildNodes.Cast<XmlNode>().Where(i => i.Name == "Keyword").Select(i => i.InnerText).ToArray();

                HashSet<string> storedKeywords;
                lock (_keywords)
                {
                    if (!_keywords.TryGetValue(categoryName, out storedKeywords))
                    {
                        // Keywords are matched case-insensitively, so "Native" and "native" count
                        // as one entry.
                        storedKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        _keywords[categoryName] = storedKeywords;
                    }
                }

                lock (storedKeywords)
                {
                    foreach (string keyword in keywords)
                        storedKeywords.Add(keyword);
                }
            }

            // The derived sets must be built after all categories are merged, because they read
            // through the category getters above.
            lock (_keywords)
            {
                // Base keywords are the union of all declaration-related categories. Declarations,
                // Statements, Operators and the C++ categories are kept in their own groups below.
                _baseKeywords = new HashSet<string>(new[] { ClassCppText, StructCppText, FunctionModifiers, ParameterModifiers, StateModifiers, StructModifiers, ClassModifiers, TypeModifiers, VarModifiers, Special, Primitives, Literals }.SelectMany(i => i), StringComparer.OrdinalIgnoreCase);
                _baseKeywordDeclarations = new KeywordDeclarations(_baseKeywords);
                _macroKeywords = new HashSet<string>(new[] { Declarations }.SelectMany(i => i), StringComparer.OrdinalIgnoreCase);
                _macroDeclarations = new MacroDeclarations(_macroKeywords);
                _functionKeywords = new HashSet<string>(new[] { Statements }.SelectMany(i => i), StringComparer.OrdinalIgnoreCase);
                // "self" and "super" stay in FunctionKeywords but get no keyword declaration
                // entry, so they are not offered as plain keyword declarations.
                _functionKeywordDeclarations = new KeywordDeclarations(_functionKeywords.Except(new[] { "self", "super" }, StringComparer.OrdinalIgnoreCase));
                _operatorDeclarations = new OperatorDeclarations(Operators);
                _cppKeywords = new HashSet<string>(new[] { CppKeywords, CppDirectives }.SelectMany(i => i), StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Triggers a full reload after any of these solution or project open events. One solution
        /// open can therefore reload the XML several times.
        /// </summary>
        private class SolutionReloadListener : SolutionListener
        {
            private readonly UcKeywordConfig _config;

            public SolutionReloadListener(IServiceProvider serviceProvider, UcKeywordConfig config)
                : base(serviceProvider)
            {
                if (serviceProvider == null)
                    throw new ArgumentNullException("serviceProvider");
                if (config == null)
                    throw new ArgumentNullException("config");

                _config = config;
            }

            public override int OnAfterLoadProject(IVsHierarchy stubHierarchy, IVsHierarchy realHierarchy)
            {
                _config.Reload();
                return VSConstants.S_OK;
            }

            public override int OnAfterOpenProject(IVsHierarchy hierarchy, int added)
            {
                _config.Reload();
                return VSConstants.S_OK;
            }

            public override int OnAfterOpeningChildren(IVsHierarchy hierarchy)
            {
                _config.Reload();
                return VSConstants.S_OK;
            }

            public override int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
            {
                _config.Reload();
                return VSConstants.S_OK;
            }
        }
    }
}
