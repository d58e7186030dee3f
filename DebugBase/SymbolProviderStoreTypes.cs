using System;

namespace DebugBase
{
    /// <summary>
    /// Type of symbols that a provider offers
    /// </summary>
    public enum SymbolProviderStoreTypes
    {
        /// <summary>
        /// Indicates that the provider supports symbol files.
        /// </summary>
        File = 0,

        /// <summary>
        /// Indicates that the provider supports symbol metadata.
        /// </summary>
        Metadata = 1,
    }
}
