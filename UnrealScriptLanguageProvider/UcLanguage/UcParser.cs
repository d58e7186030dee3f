#pragma warning disable 1591

namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 
{
}
#pragma warning restore 1591
