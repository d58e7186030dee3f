using System;

namespace VelraVik.UnrealScriptLanguageProvider
{
    /// <summary>
    /// GUIDs of the package's command table. The command set GUID must be the one the menu
    /// resource (the .vsct) declares for the buttons of CommandIdList.
    /// </summary>
    internal static class GuidList
    {
        public const string guidUnrealScriptLanguageProviderCmdSetString = "6e0b2d4a-3c5f-4e71-9a8b-1f2c3d4e5f60";

        public static readonly Guid guidUnrealScriptLanguageProviderCmdSet = new Guid(guidUnrealScriptLanguageProviderCmdSetString);
    }
}
