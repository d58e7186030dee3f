/*
 * String names for the classification types of configuration sections and keys.
 */
namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage
{
    public static class IniClassificationTypeNames
    {
        public const string ConfigSection = "ConfigSection";
        public const string ConfigKey = "ConfigKey";
    }
}
