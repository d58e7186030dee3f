/*
 * Integer command identifiers for the package's menu commands, each a distinct hexadecimal value
 * from 0x2001.
 */
namespace VelraVik.UnrealScriptLanguageProvider
{
    internal static class CommandIdList
    {
        public const int cmdidStartDebug = 0x2001;
        public const int cmdidCheckForUpdates = 0x2002;
        public const int cmdidnFringeLicensing = 0x2004;
        public const int cmdidGoToVarConfig = 0x2005;
    }
}
