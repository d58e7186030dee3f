//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx (written in the form of the
// resource generator's output).
//------------------------------------------------------------------------------

namespace VelraVik.UnrealScriptLanguageProvider {
    using System;
    using System.Drawing;
    using System.IO;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VelraVik.UnrealScriptLanguageProvider.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up the text of Globals.uci, included when the solution has none.
        /// </summary>
        internal static string Globals {
            get {
                return ResourceManager.GetString("Globals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the text of the implicit include that precedes Globals.uci.
        /// </summary>
        internal static string ImplicitGlobals {
            get {
                return ResourceManager.GetString("ImplicitGlobals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UnrealScript Project Files (*.ucproj){0}*.ucproj{0}.
        /// </summary>
        internal static string ProjectFileExtensionFilter {
            get {
                return ResourceManager.GetString("ProjectFileExtensionFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the built-in keyword sets (Keywords/Category/Keyword XML).
        /// </summary>
        internal static string ScriptModifiers {
            get {
                return ResourceManager.GetString("ScriptModifiers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the UnrealScript icon.
        /// </summary>
        internal static Icon uc {
            get {
                byte[] data = (byte[])ResourceManager.GetObject("uc", resourceCulture);
                return new Icon(new MemoryStream(data));
            }
        }
    }
}
