using System;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// Disposes the trackers that a source and a scanner hold in fields.
    /// </summary>
    internal static class Disposable
    {
        /// <summary>
        /// Clears the field first, then disposes what it held when that is disposable, so the
        /// field never refers to a disposed object. A null field is left alone.
        /// </summary>
        public static void TryDisposeObject<T>(ref T obj)
            where T : class
        {
            IDisposable disposable = obj as IDisposable;
            obj = null;
            if (disposable != null)
                disposable.Dispose();
        }
    }
}
