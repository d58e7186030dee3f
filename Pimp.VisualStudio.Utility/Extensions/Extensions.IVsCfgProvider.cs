/*
 * Wraps IVsCfgProvider's count-then-fill COM calls into managed sequences. Each list takes two
 * calls: the first passes a zero size and a null buffer to learn the count, and the second passes
 * an array of that size. The result is trimmed to the count the second call reports. The
 * configuration lists pass __VSCFGFLAGS through as the state argument, zero by default, while the
 * name lists need the provider to also implement IVsCfgProvider2. Any failed HRESULT throws.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections.Generic;
using System.Linq;

namespace Pimp.VisualStudio.Utility.Extensions {
    public static class IVsCfgProviderExtensions {

        public static IEnumerable<IVsCfg> GetConfigurations(this IVsCfgProvider provider) {
            return provider.GetConfigurations(default(__VSCFGFLAGS));
        }

        public static IEnumerable<IVsCfg> GetConfigurations(this IVsCfgProvider provider, __VSCFGFLAGS options) {
            // The array is sized by a prior count call with the same flags, and Take keeps only
            // the entries the fetch call actually filled.
            IVsCfg[] configurations = new IVsCfg[provider.GetConfigurationCount(options)];
            uint[] fetched = new uint[1];
            uint[] state = new uint[] { (uint)options };
            ErrorHandler.ThrowOnFailure(provider.GetCfgs((uint)configurations.Length, configurations, fetched, state));

            return configurations.Take((int)fetched[0]);
        }

        public static int GetConfigurationCount(this IVsCfgProvider provider) {
            return provider.GetConfigurationCount(default(__VSCFGFLAGS));
        }

        public static int GetConfigurationCount(this IVsCfgProvider provider, __VSCFGFLAGS options) {
            uint[] count = new uint[1];
            uint[] state = new uint[] { (uint)options };
            // A zero length and a null array ask only for the count, which is written to count[0].
            ErrorHandler.ThrowOnFailure(provider.GetCfgs(0, null, count, state));
            return (int)count[0];
        }

        public static IEnumerable<IVsCfg> GetConfigurationsByName(this IVsCfgProvider provider, string name) {
            // Compares only the part before the bar, so "Debug" matches both "Debug|x86" and
            // "Debug|x64". Every call fetches all configurations again.
            return provider.GetConfigurations().Where(cfg => cfg.GetConfigName() == name);
        }

        public static IEnumerable<string> GetConfigurationNames(this IVsCfgProvider provider) {
            // The cast throws InvalidCastException if the provider doesn't implement
            // IVsCfgProvider2.
            IVsCfgProvider2 provider2 = (IVsCfgProvider2)provider;

            uint[] count = new uint[1];
            ErrorHandler.ThrowOnFailure(provider2.GetCfgNames(0, null, count));

            string[] cfgNames = new string[count[0]];
            ErrorHandler.ThrowOnFailure(provider2.GetCfgNames((uint)cfgNames.Length, cfgNames, count));

            return cfgNames.Take((int)count[0]);
        }

        public static IEnumerable<string> GetPlatformNames(this IVsCfgProvider provider) {
            IVsCfgProvider2 provider2 = (IVsCfgProvider2)provider;

            uint[] count = new uint[1];
            ErrorHandler.ThrowOnFailure(provider2.GetPlatformNames(0, null, count));

            string[] platforms = new string[count[0]];
            ErrorHandler.ThrowOnFailure(provider2.GetPlatformNames((uint)platforms.Length, platforms, count));

            return platforms.Take((int)count[0]);
        }

        public static IEnumerable<string> GetSupportedPlatformNames(this IVsCfgProvider provider) {
            IVsCfgProvider2 provider2 = (IVsCfgProvider2)provider;

            uint[] count = new uint[1];
            ErrorHandler.ThrowOnFailure(provider2.GetSupportedPlatformNames(0, null, count));

            string[] platforms = new string[count[0]];
            ErrorHandler.ThrowOnFailure(provider2.GetSupportedPlatformNames((uint)platforms.Length, platforms, count));

            return platforms.Take((int)count[0]);
        }
    }
}
