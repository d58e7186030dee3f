/*
 * Registers a package-defined text marker type by writing one registry key, named after the marker
 * GUID, that holds the canonical name, the provider service GUID, the package GUID and a display
 * name; `Unregister` deletes that same key. The Type-based constructor checks each type's
 * interfaces and takes the GUIDs from the types, while the Guid-based constructor checks only the
 * name. Also holds `SR`, which reads connection point message strings from the assembly's
 * resources through one lazily created `ResourceManager`.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Resources = System.Resources;

namespace Pimp.VisualStudio.Utility
{
    /// <summary>
    /// Multiple uses are allowed, so one class can register several marker types, each under its
    /// own GUID key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideTextMarkerAttribute : RegistrationAttribute
    {
        public string CanonicalName { get; private set; }
        public Guid Marker { get; private set; }
        public Guid MarkerProvider { get; private set; }
        public Guid Package { get; private set; }
        public string DisplayName { get; set; }

        public ProvideTextMarkerAttribute(Type marker, Type markerProvider, Type package, string canonicalName)
        {
            if (marker == null)
                throw new ArgumentNullException("marker");
            if (markerProvider == null)
                throw new ArgumentNullException("markerProvider");
            if (package == null)
                throw new ArgumentNullException("package");
            if (canonicalName == null)
                throw new ArgumentNullException("canonicalName");

            // `GetInterfaces` includes inherited interfaces, so a type that gets the interface
            // from a base class passes.
            if (!marker.GetInterfaces().Contains(typeof(IVsPackageDefinedTextMarkerType)))
                throw new ArgumentException("The specified marker does not implement IVsPackageDefinedTextMarkerType.");
            if (!markerProvider.GetInterfaces().Contains(typeof(IVsTextMarkerTypeProvider)))
                throw new ArgumentException("The specified marker provider does not implement IVsTextMarkerTypeProvider.");
            if (!package.GetInterfaces().Contains(typeof(IVsPackage)))
                throw new ArgumentException("The specified package type does not implement IVsPackage.");
            // Null was already rejected above, so this check only catches the empty string.
            if (string.IsNullOrEmpty(canonicalName))
                throw new ArgumentException("The marker canonical (non-localized) name cannot be empty.");

            Marker = marker.GUID;
            MarkerProvider = markerProvider.GUID;
            Package = package.GUID;
            CanonicalName = canonicalName;
        }

        /// <summary>
        /// The GUIDs are taken as given, with no interface checks; only the name is validated.
        /// </summary>
        public ProvideTextMarkerAttribute(Guid marker, Guid markerProvider, Guid package, string canonicalName)
        {
            if (canonicalName == null)
                throw new ArgumentNullException("canonicalName");
            if (string.IsNullOrEmpty(canonicalName))
                throw new ArgumentException("The marker canonical (non-localized) name cannot be empty.");

            Marker = marker;
            MarkerProvider = markerProvider;
            Package = package;
            CanonicalName = canonicalName;
        }

        /// <summary>
        /// Both `Register` and `Unregister` build the path from this property, so the key removed
        /// is always the one written for the same marker GUID.
        /// </summary>
        private string RegistrationKey
        {
            // The "B" format writes the GUID in braces with hyphens, and that form is used as the
            // subkey name.
            get { return string.Format(CultureInfo.InvariantCulture, @"Text Editor\External Markers\{0}", Marker.ToString("B")); }
        }

        public override void Register(RegistrationContext context)
        {
            using (Key key = context.CreateKey(RegistrationKey))
            {
                // A null value name writes the key's default value, which holds the canonical
                // name.
                key.SetValue(null, CanonicalName);
                key.SetValue(@"Service", MarkerProvider.ToString("B"));
                key.SetValue(@"Package", Package.ToString("B"));

                string displayName = DisplayName;
                // With no display name set, the canonical name is used, so a `DisplayName` value
                // is always written.
                if (string.IsNullOrEmpty(displayName))
                    displayName = CanonicalName;

                key.SetValue(@"DisplayName", displayName);
            }
        }

        public override void Unregister(RegistrationContext context)
        {
            context.RemoveKey(RegistrationKey);
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class SR
    {
        /// <summary>
        /// Created on the first `ResourceManager` access and reused afterwards.
        /// </summary>
        private static Resources.ResourceManager resourceMan;

        /// <summary>
        /// Stays null unless `Culture` is set, and `GetString` then uses the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SR()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resource name, or lookups find
                    // nothing.
                    resourceMan = new Resources.ResourceManager("Pimp.VisualStudio.Utility.SR", typeof(SR).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ConnectionPoint_AdviseFailed
        {
            get
            {
                // `GetString` returns null when the key is absent, so callers can receive null.
                return ResourceManager.GetString("ConnectionPoint_AdviseFailed", resourceCulture);
            }
        }

        internal static string ConnectionPoint_CouldNotCreate
        {
            get
            {
                return ResourceManager.GetString("ConnectionPoint_CouldNotCreate", resourceCulture);
            }
        }

        internal static string ConnectionPoint_SinkIF
        {
            get
            {
                return ResourceManager.GetString("ConnectionPoint_SinkIF", resourceCulture);
            }
        }

        internal static string ConnectionPoint_SourceIF
        {
            get
            {
                return ResourceManager.GetString("ConnectionPoint_SourceIF", resourceCulture);
            }
        }

        internal static string ConnectionPoint_SourceNotICP
        {
            get
            {
                return ResourceManager.GetString("ConnectionPoint_SourceNotICP", resourceCulture);
            }
        }
    }
}
