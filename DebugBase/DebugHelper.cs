using Microsoft.Win32;
using System;

namespace DebugBase
{
    /// <summary>
    /// Provides methods for getting and setting debugging metrics.
    /// </summary>
    public static class DebugHelper
    {
        // AD7 metric keys

        /// <summary>Identifies the instance of a debug engine.</summary>
        public const string MetricCLSID = "CLSID";

        /// <summary>Identifies the name of a debugger feature.</summary>
        public const string MetricName = "Name";

        /// <summary>Identifies the language of a debugger feature.</summary>
        public const string MetricLanguage = "Language";

        /// <summary>Identifies whether Just My Code stepping is enabled.</summary>
        public const string MetricJustMyCodeStepping = "";

        /// <summary>Identifies the CLR version which should be loaded into the debugged process.</summary>
        public const string MetricCLRVersionForDebugging = "";

        /// <summary>Identifies whether function evaluation is on by default when a program is run under the managed debugger.</summary>
        public const string MetricAllThreadsRunOnFuncEval = "";

        /// <summary>Identifies whether to use the Mscoree SetRemoteDebuggingSecurityMode API to configure CLR security for remote script debugging.</summary>
        /// <remarks>This property is merely a string representation of a boolean value.  If it is not set, 
        /// or cannot properly be converted to a boolean, the default is zero.</remarks>
        public const string MetricUseShimAPI = "";

        // symbol store types
        public const string StoreTypeFile = "file";
        public const string StoreTypeMetadata = "metadata";

        /// <summary>
        /// Maps a metric type to the subkey name under AD7Metrics. The names do not always match
        /// the enum member; for example, ExpressionEvaluatorExtension maps to "EEExtension". Any
        /// other value, including an undefined cast, throws ArgumentException.
        /// </summary>
        private static string GetMetricTypeString(MetricTypes type)
        {
            switch (type)
            {
                case MetricTypes.DebugEngine:
                    return "Engine";

                case MetricTypes.PortSupplier:
                    return "PortSupplier";

                case MetricTypes.Exception:
                    return "Exception";

                case MetricTypes.ExpressionEvaluator:
                    return "ExpressionEvaluator";

                case MetricTypes.ExpressionEvaluatorExtension:
                    return "EEExtension";

                case MetricTypes.SymbolProvider:
                    return "SymbolProvider";

                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Searches for a metric value under
        /// Software\Microsoft\VisualStudio\9.0\AD7Metrics\&lt;type&gt;\{section}. For example, DebugEngine
        /// with metric "CLSID" reads the value "CLSID" under ...\9.0\AD7Metrics\Engine\{section}. Returns
        /// null when neither hive holds a non-null value.
        /// </summary>
        private static object GetMetric(string machine, MetricTypes type, Guid section, string metric,
            string alternateRoot)
        {
            string version = "9.0";
            string root = "AD7Metrics";
            // The type is translated before any registry access, so an unsupported type throws
            // even if the registry is empty.
            string typeString = GetMetricTypeString(type);
            // The current user hive is searched before the local machine hive, so a per-user value
            // overrides a machine-wide one. Reordering this array changes which value wins.
            RegistryKey[] scopes = new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine };
            foreach (RegistryKey scope in scopes)
            {
                // Each level may be missing. A null subkey ends the search in this hive and moves
                // on to the next one without throwing.
                RegistryKey key = scope.OpenSubKey(@"Software\Microsoft\VisualStudio\" + version);
                if (key != null)
                {
                    key = key.OpenSubKey(root);
                    if (key != null)
                    {
                        key = key.OpenSubKey(typeString + @"\" + section.ToString("B"));
                        if (key != null)
                        {
                            object result = key.GetValue(metric);
                            // A value that exists but is null in one hive does not stop the
                            // search; the next hive is still tried.
                            if (result != null)
                            {
                                return result;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Retrieves a UInt32 metric value.
        /// </summary>
        /// <param name="machine">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="type">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="section">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <returns>The unsigned 32-bit integer value of this metric.</returns>
        /// <exception cref="ArgumentException">The metric is not a UInt32.</exception>
        /// <seealso cref="IDebugMetrics2.GetMetric"/>
        public static uint GetMetricUInt32(string machine, MetricTypes type, Guid section, string metric,
            string alternateRoot)
        {
            // A missing metric and a value of the wrong type both end in the same
            // ArgumentException, so callers cannot tell the two cases apart.
            object value = GetMetric(machine, type, section, metric, alternateRoot);

            // The registry hands a DWORD back boxed as int; its bits are the unsigned value. No
            // conversion from other numeric or string forms is attempted.
            if (value != null && value is int)
            {
                return unchecked((uint)(int)value);
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Retrieves a string metric value.
        /// </summary>
        /// <param name="machine">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="type">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="section">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <returns>The string value of this metric.</returns>
        /// <exception cref="ArgumentException">The metric is not a string.</exception>
        /// <seealso cref="IDebugMetrics2.GetMetric"/>
        public static string GetMetricString(string machine, MetricTypes type, Guid section, string metric,
            string alternateRoot)
        {
            // Only a value that is already a string is returned. Non-string values and a missing
            // metric both throw ArgumentException.
            object value = GetMetric(machine, type, section, metric, alternateRoot);

            if (value != null && value is string)
            {
                return (string)value;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Retrieves a guid metric value.
        /// </summary>
        /// <param name="machine">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="type">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="section">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <returns>The value of this metric.</returns>
        /// <exception cref="ArgumentException">The metric is not a guid.</exception>
        /// <seealso cref="IDebugMetrics2.GetMetric"/>
        public static Guid GetMetricGuid(string machine, MetricTypes type, Guid section, string metric,
            string alternateRoot)
        {
            // GetMetricString throws ArgumentException when the metric is missing or not a string.
            // The Guid constructor throws FormatException when the stored text is not a valid
            // guid.
            return new Guid(GetMetricString(machine, type, section, metric, alternateRoot));
        }

        /// <summary>
        /// Retrieves a guid array metric value.
        /// </summary>
        /// <param name="machine">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="type">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="section">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetMetric"/>.</param>
        /// <returns>The value of this metric.</returns>
        /// <exception cref="ArgumentException">The metric is not a guid array.</exception>
        /// <seealso cref="IDebugMetrics2.GetMetric"/>
        public static Guid[] GetMetricGuids(string machine, MetricTypes type, Guid section, string metric,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets a UInt32 metric value.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="section">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="userSpecific">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetMetric"/>
        public static void SetMetric(MetricTypes type, Guid section, string metric, uint value, bool userSpecific,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets a string metric value.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="section">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="userSpecific">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetMetric"/>
        public static void SetMetric(MetricTypes type, Guid section, string metric, string value, bool userSpecific,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets a guid metric value.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="section">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="userSpecific">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetMetric"/>
        public static void SetMetric(MetricTypes type, Guid section, string metric, Guid value, bool userSpecific,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets a guid array metric value.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="section">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="values">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="userSpecific">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetMetric"/>
        public static void SetMetric(MetricTypes type, Guid section, string metric, Guid[] values, bool userSpecific,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Enumerates all debugger subsections.
        /// </summary>
        /// <param name="machine">See <see cref="IDebugMetrics2.EnumMetricSections"/>.</param>
        /// <param name="type">See <see cref="IDebugMetrics2.EnumMetricSections"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.EnumMetricSections"/>.</param>
        /// <returns>An array containing the unique identifiers for all debugger subsections.</returns>
        /// <seealso cref="IDebugMetrics2.EnumMetricSections"/>
        public static Guid[] EnumMetricSections(string machine, MetricTypes type, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes a metric from the specified subsection of the specified type.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.RemoveMetric"/>.</param>
        /// <param name="section">See <see cref="IDebugMetrics2.RemoveMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.RemoveMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.RemoveMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.RemoveMetric"/>
        public static void RemoveMetric(MetricTypes type, Guid section, string metric, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Internal use only per IDebugMetrics2 docs.
        /// </summary>
        public static void SetMetricLocale(ushort languageId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Internal use only per IDebugMetrics2 docs.
        /// </summary>
        public static ushort GetMetricLocale()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns all debug engines matching the given parameters.
        /// </summary>
        /// <param name="machine">See <see cref="IDebugMetrics2.EnumDebugEngines"/>.</param>
        /// <param name="portSupplier">See <see cref="IDebugMetrics2.EnumDebugEngines"/>.</param>
        /// <param name="requireRemoteDebugging">See <see cref="IDebugMetrics2.EnumDebugEngines"/>.</param>
        /// <param name="engines">See <see cref="IDebugMetrics2.EnumDebugEngines"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.EnumDebugEngines"/>.</param>
        /// <seealso cref="IDebugMetrics2.EnumDebugEngines"/>
        public static void EnumDebugEngines(string machine, Guid portSupplier, bool requireRemoteDebugging,
            out Guid[] engines, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a metric for a language/vendor, specified as uint.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.GetEEMetric"/>
        public static void GetEEMetric(Guid language, Guid vendor, string metric, out uint value,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a metric for a language/vendor, specified as a string.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.GetEEMetric"/>
        public static void GetEEMetric(Guid language, Guid vendor, string metric, out string value,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a metric for a language/vendor, specified as a guid.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.GetEEMetric"/>
        public static void GetEEMetric(Guid language, Guid vendor, string metric, out Guid value,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a metric for a language/vendor, specified as a guid array.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="values">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetEEMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.GetEEMetric"/>
        public static void GetEEMetric(Guid language, Guid vendor, string metric, out Guid[] values,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets an EE metric, specified as uint.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetEEMetric"/>
        public static void SetEEMetric(Guid language, Guid vendor, string metric, uint value, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets an EE metric, specified as string.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetEEMetric"/>
        public static void SetEEMetric(Guid language, Guid vendor, string metric, string value, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets an EE metric, specified as guid.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetEEMetric"/>
        public static void SetEEMetric(Guid language, Guid vendor, string metric, Guid value, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets an EE metric, specified as guid array.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="values">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetEEMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetEEMetric"/>
        public static void SetEEMetric(Guid language, Guid vendor, string metric, Guid[] values, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Enumerates all languages and vendors for which metrics have been set.
        /// </summary>
        /// <param name="languages">See <see cref="IDebugMetrics2.EnumEEs"/>.</param>
        /// <param name="vendors">See <see cref="IDebugMetrics2.EnumEEs"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.EnumEEs"/>.</param>
        /// <seealso cref="IDebugMetrics2.EnumEEs"/>
        public static void EnumEEs(out Guid[] languages, out Guid[] vendors, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes an EE metric.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.RemoveEEMetric"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.RemoveEEMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.RemoveEEMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.RemoveEEMetric"/>.</param>		
        /// <seealso cref="IDebugMetrics2.RemoveEEMetric"/>
        public static void RemoveEEMetric(Guid language, Guid vendor, string metric, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets an EE metric as full file path instead of a string RegKey.
        /// </summary>
        /// <param name="language">See <see cref="IDebugMetrics2.GetEEMetricFile"/>.</param>
        /// <param name="vendor">See <see cref="IDebugMetrics2.GetEEMetricFile"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetEEMetricFile"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.GetEEMetricFile"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetEEMetricFile"/>.</param>
        /// <seealso cref="IDebugMetrics2.GetEEMetricFile"/>
        public static void GetEEMetricFile(Guid language, Guid vendor, string metric, out string value,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a symbol provider metrics from the registry or from assembly metadata.
        /// </summary>
        /// <param name="symbolType">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <param name="storeType">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.GetSPMetric"/>
        public static void GetSPMetric(Guid symbolType, SymbolProviderStoreTypes storeType, string metric,
            out string value, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a guid symbol provider metric from the registry or from assembly metadata.
        /// </summary>
        /// <param name="symbolType">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <param name="storeType">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetSPMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.GetSPMetric"/>
        public static void GetSPMetric(Guid symbolType, SymbolProviderStoreTypes storeType, string metric,
            out Guid value, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets a symbol provider metric in the registry.
        /// </summary>
        /// <param name="symbolType">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <param name="storeType">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetSPMetric"/>
        public static void SetSPMetric(Guid symbolType, SymbolProviderStoreTypes storeType, string metric, string value,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets a guid symbol provider metric in the registry.
        /// </summary>
        /// <param name="symbolType">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <param name="storeType">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <param name="value">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetSPMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetSPMetric"/>
        public static void SetSPMetric(Guid symbolType, SymbolProviderStoreTypes storeType, string metric, Guid value,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes a symbol provider metric from the registry.
        /// </summary>
        /// <param name="symbolType">See <see cref="IDebugMetrics2.RemoveSPMetric"/>.</param>
        /// <param name="storeType">See <see cref="IDebugMetrics2.RemoveSPMetric"/>.</param>
        /// <param name="metric">See <see cref="IDebugMetrics2.RemoveSPMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.RemoveSPMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.RemoveSPMetric"/>
        public static void RemoveSPMetric(Guid symbolType, SymbolProviderStoreTypes storeType, string metric,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the metrics for an exception.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.GetExceptionMetric"/>.</param>
        /// <param name="exception">See <see cref="IDebugMetrics2.GetExceptionMetric"/>.</param>
        /// <param name="state">See <see cref="IDebugMetrics2.GetExceptionMetric"/>.</param>
        /// <param name="code">See <see cref="IDebugMetrics2.GetExceptionMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.GetExceptionMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.GetExceptionMetric"/>
        public static void GetExceptionMetric(Guid type, string exception, out uint state, out uint code,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the metrics for an exception.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.SetExceptionMetric"/>.</param>
        /// <param name="parent">See <see cref="IDebugMetrics2.SetExceptionMetric"/>.</param>
        /// <param name="exception">See <see cref="IDebugMetrics2.SetExceptionMetric"/>.</param>
        /// <param name="state">See <see cref="IDebugMetrics2.SetExceptionMetric"/>.</param>
        /// <param name="code">See <see cref="IDebugMetrics2.SetExceptionMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.SetExceptionMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.SetExceptionMetric"/>
        public static void SetExceptionMetric(Guid type, string parent, string exception, uint state, uint code,
            string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Enumerates the exception metrics stored for a parent.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.EnumExceptionMetrics"/>.</param>
        /// <param name="parent">See <see cref="IDebugMetrics2.EnumExceptionMetrics"/>.</param>
        /// <param name="exceptions">See <see cref="IDebugMetrics2.EnumExceptionMetrics"/>.</param>
        /// <param name="states">See <see cref="IDebugMetrics2.EnumExceptionMetrics"/>.</param>
        /// <param name="codes">See <see cref="IDebugMetrics2.EnumExceptionMetrics"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.EnumExceptionMetrics"/>.</param>
        /// <seealso cref="IDebugMetrics2.EnumExceptionMetrics"/>
        public static void EnumExceptionMetrics(Guid type, string parent, out string[] exceptions, out uint[] states,
            out uint[] codes, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes the exception metrics stored for a child.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.RemoveExceptionMetric"/>.</param>
        /// <param name="parent">See <see cref="IDebugMetrics2.RemoveExceptionMetric"/>.</param>
        /// <param name="exception">See <see cref="IDebugMetrics2.RemoveExceptionMetric"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.RemoveExceptionMetric"/>.</param>
        /// <seealso cref="IDebugMetrics2.RemoveExceptionMetric"/>
        public static void RemoveExceptionMetric(Guid type, string parent, string exception, string alternateRoot)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes all the exception metrics.
        /// </summary>
        /// <param name="type">See <see cref="IDebugMetrics2.RemoveAllExceptionMetrics"/>.</param>
        /// <param name="alternateRoot">See <see cref="IDebugMetrics2.RemoveAllExceptionMetrics"/>.</param>
        /// <seealso cref="IDebugMetrics2.RemoveAllExceptionMetrics"/>
        public static void RemoveAllExceptionMetrics(Guid type, string alternateRoot)
        {
            throw new NotImplementedException();
        }
    }
}
