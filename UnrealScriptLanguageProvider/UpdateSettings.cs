//------------------------------------------------------------------------------
// Settings class of UpdateSettings.settings (written in the form of the settings
// generator's output). User-scoped values are saved in the user's user.config;
// application-scoped ones come from the host's .exe.config.
//------------------------------------------------------------------------------

namespace VelraVik.UnrealScriptLanguageProvider {
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    
    
    internal sealed partial class UpdateSettings : ApplicationSettingsBase {
        
        private static UpdateSettings defaultInstance = ((UpdateSettings)(ApplicationSettingsBase.Synchronized(new UpdateSettings())));
        
        public static UpdateSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// One base64 BinaryFormatter blob of a LicenseInfo per entry, in the order of
        /// LicenseManager.Licenses. Null until the licence manager first saves the list.
        /// </summary>
        [UserScopedSetting()]
        public StringCollection Licenses {
            get {
                return ((StringCollection)(this["Licenses"]));
            }
            set {
                this["Licenses"] = value;
            }
        }
        
        /// <summary>
        /// Set once the old single-key settings below have been looked at, whether or not a
        /// licence was imported from them.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool ImportedOldLicense {
            get {
                return ((bool)(this["ImportedOldLicense"]));
            }
            set {
                this["ImportedOldLicense"] = value;
            }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        [Obsolete("The old licensing model kept a single licence; use Licenses.")]
        public string StudioName {
            get {
                return ((string)(this["StudioName"]));
            }
            set {
                this["StudioName"] = value;
            }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        [Obsolete("The old licensing model kept a single licence; use Licenses.")]
        public string ShortProductKey {
            get {
                return ((string)(this["ShortProductKey"]));
            }
            set {
                this["ShortProductKey"] = value;
            }
        }
        
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        [Obsolete("The old licensing model kept a single licence; use Licenses.")]
        public string LongProductKey {
            get {
                return ((string)(this["LongProductKey"]));
            }
            set {
                this["LongProductKey"] = value;
            }
        }
        
        /// <summary>
        /// The licence service's public key (a base64 DSA CSP blob) that activation data must be
        /// signed with. It is not in the source tree and stays empty, not read from any
        /// configuration, so no activation data verifies and no licence activates.
        /// </summary>
        public string PublicLicenseKey {
            get {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// The address UpdateCheck asks for the newest version.
        /// </summary>
        [ApplicationScopedSetting()]
        [DefaultSettingValue("http://updates.example/latest.ashx")]
        public string UpdateAddress {
            get {
                return ((string)(this["UpdateAddress"]));
            }
        }
    }
}
