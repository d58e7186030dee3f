/*
 * Writes a debug engine's metrics to the registry at package registration and removes them at
 * unregistration. The key path comes from the engine type's GUID. Register fills it with the
 * CLSID, the name, the flag and priority values and an optional program provider, then lists the
 * port suppliers in a subkey. AllowMultiple lets one package register several engines.
 */
using System;
using System.Globalization;
using DebugBase;
using Microsoft.VisualStudio.Shell;

namespace VelraVik.UnrealScriptLanguageProvider
{
    /// <summary>
    /// Registers a debug engine for the session debug manager under AD7Metrics\Engine\{engine
    /// GUID}: its CLSID and name, one value per named argument, and the port suppliers it works
    /// with as PortSupplier\0..n. The engine's COM class itself is registered by ProvideObject.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideDebugEngineAttribute : RegistrationAttribute
    {
        /// <summary>
        /// The engine type and a non-empty name are required. The optional metrics are set as named
        /// arguments of the attribute.
        /// </summary>
        public ProvideDebugEngineAttribute(Type engineType, string name)
        {
            if (engineType == null)
                throw new ArgumentNullException("engineType");
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("The debug engine name cannot be empty.", "name");

            EngineType = engineType;
            Name = name;
        }

        public Type EngineType { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// The CLSIDs, in braced form, of the port suppliers the engine can debug through.
        /// </summary>
        public string[] PortSuppliers { get; set; }
        public string ProgramProvider { get; set; }
        public bool Attach { get; set; }
        public bool AlwaysLoadProgramProviderLocal { get; set; }
        public bool AlwaysLoadLocal { get; set; }
        public bool Disassembly { get; set; }
        public int AutoSelectPriority { get; set; }

        /// <summary>
        /// Format "B" braces the GUID, so hhhhhhhh-hhhh-hhhh-hhhh-hhhhhhhhhhhh gives
        /// AD7Metrics\Engine\{hhhhhhhh-hhhh-hhhh-hhhh-hhhhhhhhhhhh}. Register and Unregister both
        /// use this key, so they address the same place.
        /// </summary>
        private string RegistrationKey
        {
            get { return string.Format(CultureInfo.InvariantCulture, @"AD7Metrics\Engine\{0}", EngineType.GUID.ToString("B")); }
        }

        public override void Register(RegistrationContext context)
        {
            using (Key key = context.CreateKey(RegistrationKey))
            {
                key.SetValue(DebugHelper.MetricCLSID, EngineType.GUID.ToString("B"));
                key.SetValue(DebugHelper.MetricName, Name);
                // Each boolean is stored as 1 or 0. All four flags and the priority are written
                // whether or not they were set.
                key.SetValue(DebugEngineMetrics.Attach, Attach ? 1 : 0);
                key.SetValue(DebugEngineMetrics.AlwaysLoadProgramProviderLocal, AlwaysLoadProgramProviderLocal ? 1 : 0);
                key.SetValue(DebugEngineMetrics.AlwaysLoadLocal, AlwaysLoadLocal ? 1 : 0);
                key.SetValue(DebugEngineMetrics.Disassembly, Disassembly ? 1 : 0);
                key.SetValue(DebugEngineMetrics.AutoSelectPriority, AutoSelectPriority);
                if (!string.IsNullOrEmpty(ProgramProvider))
                    key.SetValue(DebugEngineMetrics.ProgramProvider, ProgramProvider);

                // The PortSupplier subkey is created only when at least one supplier is given. Its
                // values are named by index, so two suppliers give values "0" and "1" in array
                // order.
                if (PortSuppliers != null && PortSuppliers.Length > 0)
                {
                    using (Key suppliers = key.CreateSubkey(DebugEngineMetrics.PortSupplier))
                    {
                        for (int i = 0; i < PortSuppliers.Length; i++)
                            suppliers.SetValue(i.ToString(CultureInfo.InvariantCulture), PortSuppliers[i]);
                    }
                }
            }
        }

        public override void Unregister(RegistrationContext context)
        {
            context.RemoveKey(RegistrationKey);
        }
    }
}
