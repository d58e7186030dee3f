/*
 * An ArgumentException subtype for property pages, marked serializable, with the protected
 * constructor that rebuilds it from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages
{
    [Serializable]
    class PropertyPageArgumentException : ArgumentException
    {
        public PropertyPageArgumentException(string message) : base(message) { }
        protected PropertyPageArgumentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
