using Microsoft.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
    /// <summary>
    /// Gives the project's configurations as UcProjectConfig, which route their properties to the
    /// project or the user file and launch the game.
    /// </summary>
    internal class UcConfigProvider : ConfigProvider
    {
        private readonly UcProjectNode _project;

        public UcConfigProvider(UcProjectNode project)
            : base(project)
        {
            _project = project;
        }

        protected override ProjectConfig CreateProjectConfiguration(string configName)
        {
            return new UcProjectConfig(_project, configName);
        }
    }
}
