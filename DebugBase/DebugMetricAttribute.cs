/*
 * Tags a property with a metric name and an optional subkey; the attribute applies once per
 * property and is not inherited.
 */
using System;

namespace DebugBase
{
    /// <summary>
    /// Identifies a property as an AD7Metric.
    /// </summary>
    [global::System.AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    sealed class DebugMetricAttribute : Attribute
    {
        public DebugMetricAttribute(string name)
            : this(null, name)
        {
        }

        public DebugMetricAttribute(string subkey, string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name");
            }

            // An empty subkey is stored as null, so SubKey is either null or non-empty.
            if (!String.IsNullOrEmpty(subkey))
            {
                SubKey = subkey;
            }

            Name = name;
        }

        public string SubKey { get; private set; }

        public string Name { get; private set; }
    }
}
