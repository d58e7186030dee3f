/*
 * Wraps a configuration provider's count-then-fill calls in methods that return sequences or
 * counts. Each array query is made twice: a first call with a zero-length null buffer only reports
 * how many items exist, then a buffer of that size is allocated and filled by a second call, and
 * the result is trimmed to the count reported back. The option overloads pass the flag value in a
 * one-element array, and the overloads without options pass zero. The name and platform queries
 * cast the provider to IVsCfgProvider2, so they throw InvalidCastException for a provider that
 * does not implement it.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using System.Collections.Generic;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;
  using System.Linq;

  public static class IVsCfgProviderExtensions
  {
    public static IEnumerable<IVsCfg> GetConfigurations(this IVsCfgProvider provider)
    {
      return GetConfigurations(provider, 0);
    }

    public static IEnumerable<IVsCfg> GetConfigurations(this IVsCfgProvider provider, __VSCFGFLAGS options)
    {
      // The buffer is sized by a separate count call, and Take on actual[0] drops unfilled
      // trailing slots; for example, 3 slots with actual 2 yields two configurations.
      IVsCfg[] configurations = new IVsCfg[GetConfigurationCount(provider, options)];
      uint[] actual = new uint[1];
      uint[] flag = new uint[] { (uint)options };
      ErrorHandler.ThrowOnFailure(provider.GetCfgs((uint)configurations.Length, configurations, actual, flag));
      return configurations.Take((int)actual[0]);
    }

    public static int GetConfigurationCount(this IVsCfgProvider provider)
    {
      return GetConfigurationCount(provider, 0);
    }

    public static int GetConfigurationCount(this IVsCfgProvider provider, __VSCFGFLAGS options)
    {
      uint[] count = new uint[1];
      uint[] flag = new uint[] { (uint)options };
      ErrorHandler.ThrowOnFailure(provider.GetCfgs(0, null, count, flag));
      return (int)count[0];
    }

    public static IEnumerable<IVsCfg> GetConfigurationsByName(this IVsCfgProvider provider, string name)
    {
      // Matching is exact, case-sensitive string equality and can yield several configurations;
      // the list is fetched now, but names are read only as the result is enumerated.
      return provider.GetConfigurations().Where(cfg => (cfg.GetConfigName() == name));
    }

    public static IEnumerable<string> GetConfigurationNames(this IVsCfgProvider provider)
    {
      var provider2 = (IVsCfgProvider2)provider;
      uint[] count = new uint[1];
      ErrorHandler.ThrowOnFailure(provider2.GetCfgNames(0, null, count));
      // count[0] from the first call sizes the array, and the second call overwrites count with
      // the number actually written.
      string[] configurationNames = new string[count[0]];
      ErrorHandler.ThrowOnFailure(provider2.GetCfgNames((uint)configurationNames.Length, configurationNames, count));
      return configurationNames.Take((int)count[0]);
    }

    public static IEnumerable<string> GetPlatformNames(this IVsCfgProvider provider)
    {
      var provider2 = (IVsCfgProvider2)provider;
      uint[] count = new uint[1];
      ErrorHandler.ThrowOnFailure(provider2.GetPlatformNames(0, null, count));
      string[] platformNames = new string[count[0]];
      ErrorHandler.ThrowOnFailure(provider2.GetPlatformNames((uint)platformNames.Length, platformNames, count));
      return platformNames.Take((int)count[0]);
    }

    public static IEnumerable<string> GetSupportedPlatformNames(this IVsCfgProvider provider)
    {
      var provider2 = (IVsCfgProvider2)provider;
      uint[] count = new uint[1];
      ErrorHandler.ThrowOnFailure(provider2.GetSupportedPlatformNames(0, null, count));
      string[] platformNames = new string[count[0]];
      ErrorHandler.ThrowOnFailure(provider2.GetSupportedPlatformNames((uint)platformNames.Length, platformNames, count));
      return platformNames.Take((int)count[0]);
    }
  }
}
