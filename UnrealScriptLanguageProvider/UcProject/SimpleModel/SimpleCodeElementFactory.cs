/*
 * Maps a cached UnrealScript element to its code-model wrapper. Classes and states become
 * SimpleCodeClass, structs become SimpleCodeStruct, methods become SimpleCodeFunction and vars
 * become SimpleCodeVariable. The checks run in order and the first match wins. Any other kind, or
 * a null element, gives null, which the Members, Bases and DerivedTypes builders skip.
 */
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using EnvDTE;
using EnvDTE80;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    public static class SimpleCodeElementFactory
    {
        public static SimpleCodeElement GetCodeElementForCachedElement(DTE dte, CodeElements collection, ICachedElement element)
        {
            if (element is UcCachedClass)
                return new SimpleCodeClass(dte, collection, element as UcCachedClass);

            if (element is UcCachedState)
                return new SimpleCodeClass(dte, collection, element as UcCachedState);

            if (element is UcCachedStruct)
                return new SimpleCodeStruct(dte, collection, element as UcCachedStruct);

            if (element is UcCachedMethod)
                return new SimpleCodeFunction(dte, collection, element as UcCachedMethod);

            if (element is UcCachedVar)
                return new SimpleCodeVariable(dte, collection, element as UcCachedVar);

            return null;
        }
    }
}
