/*
 * Method list for the Antlr package that reports every method as type-prefixed; the constructors
 * only pass their methods to AntlrMethods.
 */
using System.Collections.Generic;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    public class UcMethods : AntlrMethods
    {
        public UcMethods()
        {
        }

        public UcMethods(params IMethod[] methods)
            : base(methods)
        {
        }

        public UcMethods(IEnumerable<IMethod> methods)
            : base(methods)
        {
        }

        public override bool TypePrefixed
        {
            get
            {
                return true;
            }
        }
    }
}
