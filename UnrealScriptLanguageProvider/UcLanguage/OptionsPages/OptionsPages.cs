/*
 * Defines two Visual Studio options pages. The general page is a property grid over its public
 * properties: error highlighting, debug switches and update settings. A nested TypeConverter lets
 * the grid show and choose readable names for the error-verbosity enum instead of its member
 * names. The keywords page replaces the grid with a custom control, which gets a reference to the
 * page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.Win32;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages
{

    /// <summary>
    /// The Guid gives the page a fixed COM identity. DialogPage reflects over the public properties
    /// below to show them in the grid and to save them.
    /// </summary>
    [ComVisible(true)]
    [Guid("8C91C2D3-EA2E-4add-BFAA-53F601836886")]
    // Inherit from dialog page to add a page.
    public class OptionsPageGeneral : DialogPage
    {
        // Constructor for class
        public OptionsPageGeneral()
        {
            // Set defaults
            CheckForUpdates = true;
            // The constructor sets the starting values. DefaultValue attributes only mark a
            // default for the grid and set nothing, so the values here must match them. The bool
            // options not set here start false through C# defaults, which matches their
            // DefaultValue(false).
            ShowDocumentErrors = DocumentErrorVerbosity.CurrentWarnings;
        }

        // Category = Name of category in Options Dialog Box
        // Description = Description of property in Options Dialog Box
        // DisplayName = Name of the property in the Options Dialog Box
        [
          Category("IntelliSense"),
          Description("Highlight UnrealScript syntax errors."),
          DisplayName("Highlight Syntax Errors"),
          DefaultValue(DocumentErrorVerbosity.CurrentWarnings),
        ]
        public DocumentErrorVerbosity ShowDocumentErrors
        {
            // The attached converter shows this option as a drop-down of readable names.
            get;
            set;
        }

        [
          Category("Debug (for diagnosing nFringe problems)"),
          Description("Outline Current Expression"),
          DisplayName("Outline Current Expression"),
          DefaultValue(false),
        ]
        public bool OutlineCurrentExpression
        {
            get;
            set;
        }

        [
          Category("Debug (for diagnosing nFringe problems)"),
          Description("Show Expression Evaluations"),
          DisplayName("Show Expression Evaluations"),
          DefaultValue(false),
        ]
        public bool ShowExpressionEvaluations
        {
            get;
            set;
        }

        [
          Category("Debug (for diagnosing nFringe problems)"),
          Description("Show simple timing statistics after full parse operations."),
          DisplayName("Show Parser Timing"),
          DefaultValue(false),
        ]
        public bool ShowParserTiming
        {
            get;
            set;
        }

        [
            Category("Updates"),
            Description("Automatically check for updates."),
            DisplayName("Check for Updates"),
            DefaultValue(true),
        ]
        public bool CheckForUpdates
        {
            get;
            set;
        }

        [
            Category("Updates"),
            Description("Show the latest update including beta releases. Beta releases are tested more than the intermediate builds, but are not considered stable for general release. Unknown bugs that interfere with, or even stop, your development workflow may be present in these builds."),
            DisplayName("Include Beta Releases"),
            DefaultValue(false),
        ]
        public bool IncludeBetaReleases
        {
            get;
            set;
        }

        [
            Category("Updates"),
            Description("Include dialy intermediate builds in the available updates. Intermediate builds are the first builds to contain the latest bug fixes, but may introduce other bugs, including bugs that slow or stop your development process."),
            DisplayName("Include Intermediate (\"daily\") Releases"),
            DefaultValue(false),
        ]
        public bool IncludeNightlies
        {
            get;
            set;
        }

        /// <summary>
        /// Each member must have a display name registered in the converter's static constructor.
        /// Otherwise ConvertTo returns null for it and the grid cannot show it as text.
        /// </summary>
        [TypeConverter(typeof(DocumentErrorVerbosityConverter))]
        public enum DocumentErrorVerbosity
        {
            None,
            CurrentErrors,
            CurrentWarnings,
            ProjectErrors,
            ProjectWarnings,
        }
        
        /// <summary>
        /// Converts between enum values and display strings for the grid, in both directions. When
        /// DialogPage saves a setting it converts the value through the property's converter, so
        /// these display names are also the stored text, and renaming one would stop older saved
        /// values from parsing.
        /// </summary>
        public class DocumentErrorVerbosityConverter : TypeConverter
        {
            /// <summary>
            /// Builds the name table once per process, sized to the enum's member count, which is
            /// five. Ordinal comparison makes the lookup exact and case-sensitive. The standard
            /// values stay in enum declaration order, while the SortedList keeps the display names
            /// in key order.
            /// </summary>
            static DocumentErrorVerbosityConverter()
            {
                _displayNames = new SortedList<string, DocumentErrorVerbosity>(Enum.GetNames(typeof(DocumentErrorVerbosity)).Length, StringComparer.Ordinal);
                _displayNames.Add("None", DocumentErrorVerbosity.None);
                _displayNames.Add("Errors in open files", DocumentErrorVerbosity.CurrentErrors);
                _displayNames.Add("Errors and warnings in open files", DocumentErrorVerbosity.CurrentWarnings);
                _displayNames.Add("Show solution files with parser errors", DocumentErrorVerbosity.ProjectErrors);
                _displayNames.Add("Show solution files with errors or warnings", DocumentErrorVerbosity.ProjectWarnings);
                _standardValues = new StandardValuesCollection((ICollection)Enum.GetValues(typeof(DocumentErrorVerbosity)));
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return destinationType == typeof(string);
            }

            /// <summary>
            /// Looks up the string form of the value. "None" gives None, but "none" or any text not
            /// in the table gives null instead of an exception.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value == null)
                    return null;

                DocumentErrorVerbosity result;
                if (_displayNames.TryGetValue(value.ToString(), out result))
                    return result;

                return null;
            }

            /// <summary>
            /// Searches the table for the value with a linear scan and returns its display name.
            /// This depends on display names not sharing an enum value. A non-enum value or a
            /// destination other than string gives null.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if ((value is DocumentErrorVerbosity) && (destinationType == typeof(string)))
                {
                    DocumentErrorVerbosity verbosity = (DocumentErrorVerbosity)value;
                    foreach (KeyValuePair<string, DocumentErrorVerbosity> item in _displayNames)
                    {
                        if (verbosity == item.Value)
                            return item.Key;
                    }
                }

                return null;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return _standardValues;
            }

            /// <summary>
            /// Exclusive standard values make the grid offer a fixed drop-down list, so users
            /// cannot type free text that ConvertFrom would turn into null.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Static and read-only, so every converter instance uses the one table built by the
            /// static constructor.
            /// </summary>
            private static readonly IDictionary<string, DocumentErrorVerbosity> _displayNames;
            private static readonly StandardValuesCollection _standardValues;
        }

    }

    /// <summary>
    /// Options page whose UI is a custom control rather than DialogPage's default property grid;
    /// its Guid fixes its COM identity.
    /// </summary>
    [ComVisible(true)]
    [Guid("2217534F-06DA-49aa-A439-3C1D0B92234D")]
    // Inherit from dialog page to add a page.
    public class OptionsPageKeywords : DialogPage
    {
        // Constructor for class
        public OptionsPageKeywords()
        {
            
        }

        /// <summary>
        /// Holds the control made by the most recent read of Window; each read replaces it.
        /// </summary>
        private KeywordOptionsControl OptionsControl { get; set; }

        /// <summary>
        /// Hidden from the grid and from designer serialization, so this window is not treated as a
        /// setting to show or save. Each get builds a new KeywordOptionsControl placed at the
        /// origin and linked to this page.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override IWin32Window Window
        {
            get
            {
                OptionsControl = new KeywordOptionsControl(this);
                OptionsControl.Location = new System.Drawing.Point(0, 0);
                return OptionsControl;
            }
        }
    }
}
