/*
 * A typed wrapper over System.WeakReference whose Target getter casts the stored object back to T,
 * giving null once the object has been collected.
 */
using System;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    public class WeakReference<T> : WeakReference
        where T : class
    {
        public WeakReference(T target)
            : base(target)
        {
        }

        public WeakReference(T target, bool trackResurrection)
            : base(target, trackResurrection)
        {
        }

        /// <summary>
        /// Hides rather than overrides the base Target, so code holding this as a plain
        /// WeakReference gets the untyped property.
        /// </summary>
        public new T Target
        {
            get
            {
                return (T)base.Target;
            }

            set
            {
                base.Target = value;
            }
        }
    }
}
