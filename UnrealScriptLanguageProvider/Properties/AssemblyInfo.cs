using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VelraVik.UnrealScriptLanguageProvider;

[assembly: AssemblyTitle("UnrealScriptLanguageProvider")]
[assembly: AssemblyProduct("UnrealScriptLanguageProvider")]
[assembly: AssemblyVersion(UcConstants.AssemblyVersion)]
[assembly: AssemblyFileVersion(UcConstants.AssemblyVersion)]
[assembly: NeutralResourcesLanguage("en-US")]
[assembly: ComVisible(false)]

// The signed friends of InternalsVisibleToAssemblies need the maker's key, which is not in the tree;
// the unsigned test project of this solution is the friend that is built here.
[assembly: InternalsVisibleTo("UnrealScript.Tests")]
