/*
 * Registers a port supplier's CLSID and name under a key built from its type's GUID when the
 * package registers. It removes that key when the package unregisters.
 */
using System;
using System.Globalization;
using DebugBase;
using Microsoft.VisualStudio.Shell;

namespace VelraVik.UnrealScriptLanguageProvider
{
    /// <summary>
    /// Registers a port supplier for the session debug manager under
    /// AD7Metrics\PortSupplier\{supplier GUID} with its CLSID and name. The supplier's COM class
    /// itself is registered by ProvideObject.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideDebugPortSupplierAttribute : RegistrationAttribute
    {
        /// <summary>
        /// A null type or an empty name throws at construction, before any registration runs.
        /// </summary>
        public ProvideDebugPortSupplierAttribute(Type portSupplierType, string name)
        {
            if (portSupplierType == null)
                throw new ArgumentNullException("portSupplierType");
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("The port supplier name cannot be empty.", "name");

            PortSupplierType = portSupplierType;
            Name = name;
        }

        public Type PortSupplierType { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// The "B" format puts the GUID in braces. This matches the braced CLSIDs that
        /// ProvideDebugEngineAttribute.PortSuppliers takes, so an engine can list this supplier by
        /// the same string.
        /// </summary>
        private string RegistrationKey
        {
            get { return string.Format(CultureInfo.InvariantCulture, @"AD7Metrics\PortSupplier\{0}", PortSupplierType.GUID.ToString("B")); }
        }

        public override void Register(RegistrationContext context)
        {
            using (Key key = context.CreateKey(RegistrationKey))
            {
                key.SetValue(DebugHelper.MetricCLSID, PortSupplierType.GUID.ToString("B"));
                key.SetValue(DebugHelper.MetricName, Name);
            }
        }

        /// <summary>
        /// Only the key built by RegistrationKey is removed. Register writes nothing outside it.
        /// </summary>
        public override void Unregister(RegistrationContext context)
        {
            context.RemoveKey(RegistrationKey);
        }
    }
}
