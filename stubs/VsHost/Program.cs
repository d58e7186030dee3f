// Stand-in for Visual Studio, the host of the package (Visual Studio itself can't run here). It does
// Visual Studio's part and no more: it creates UnrealScriptLanguageProviderPackage, sites it through
// IVsPackage.SetSite with the services the package's Initialize asks for (Services.cs), and then asks the
// package, as Visual Studio would, for what Initialize registered: the language services the package
// declares with [ProvideService] and the project factory it declares with [ProvideProjectFactory].
// It prints each step and what came back, and exits non-zero where a step fails.
//   mono stubs/VsHost/bin/Debug/net48/VsHost.exe
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using VelraVik.UnrealScriptLanguageProvider;

namespace UnrealScript.Stubs.VsHost
{
    static class Program
    {
        [STAThread]
        static int Main()
        {
            Type packageType = typeof(UnrealScriptLanguageProviderPackage);

            Console.WriteLine("1. create {0}", packageType.Name);
            var package = new UnrealScriptLanguageProviderPackage();
            Console.WriteLine("   -> {0}", package);

            // The registry root Visual Studio runs under is the one the package is registered under.
            string registryRoot = packageType.GetCustomAttributes(typeof(DefaultRegistryRootAttribute), false)
                .Cast<DefaultRegistryRootAttribute>().Select(a => a.Root).FirstOrDefault();
            var projectTypes = new ProjectTypes();
            var site = new OleServiceProvider();
            site.AddService(typeof(IMenuCommandService), t => new OleMenuCommandService(package), false);
            site.AddService(typeof(SOleComponentManager), t => new ComponentManager(), false);
            site.AddService(typeof(EnvDTE._DTE), t => new Dte().GetTransparentProxy(), false);
            site.AddService(typeof(SLocalRegistry), t => new LocalRegistry(registryRoot), false);
            site.AddService(typeof(SVsRegisterProjectTypes), t => projectTypes, false);

            Console.WriteLine("2. IVsPackage.SetSite (services: IMenuCommandService, SOleComponentManager, DTE, SLocalRegistry \"{0}\", SVsRegisterProjectTypes)", registryRoot);
            try
            {
                int hr = ((IVsPackage)package).SetSite(site);
                Console.WriteLine("   -> 0x{0:X8}", hr);
                if (hr < 0)
                    return 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine("   stopped here: {0}", ex);
                var missing = ex.GetBaseException() as FileNotFoundException;
                if (missing != null && missing.FileName != null &&
                    (missing.FileName.StartsWith("Presentation") || missing.FileName.StartsWith("WindowsBase")))
                {
                    Console.WriteLine("   The Visual Studio SDK's Package.SetSite needs WPF ({0}), which this runtime doesn't have,", missing.FileName.Split(',')[0]);
                    Console.WriteLine("   so the package is not sited and its Initialize doesn't run (see the README, \"Start\").");
                }
                return 1;
            }

            int step = 3, failed = 0;
            foreach (ProvideServiceAttribute service in packageType.GetCustomAttributes(typeof(ProvideServiceAttribute), false))
            {
                Console.WriteLine("{0}. GetService({1})", step++, service.Service.Name);
                object instance = ((System.IServiceProvider)package).GetService(service.Service);
                Console.WriteLine("   -> {0}", instance ?? "null");
                if (instance == null)
                    failed++;
            }

            foreach (ProvideProjectFactoryAttribute factory in packageType.GetCustomAttributes(typeof(ProvideProjectFactoryAttribute), false))
            {
                Console.WriteLine("{0}. project factory {1:B} ({2})", step++, factory.FactoryType.GUID, factory.FactoryType.Name);
                IVsProjectFactory registered = projectTypes.Find(factory.FactoryType.GUID);
                Console.WriteLine("   -> {0}", (object)registered ?? "not registered");
                if (registered == null)
                    failed++;
            }

            return failed == 0 ? 0 : 1;
        }
    }
}
