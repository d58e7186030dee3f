namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    /// <summary>
    /// Base for the wrappers, giving callers access to the underlying COM interface.
    /// </summary>
    public abstract class ComWrapper<T>
    {
        /// <summary>
        /// Gets the COM object.
        /// </summary>
        public abstract T ComObject { get; }
    }
}
