/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    public class DebugStreamData
    {
        #region Constructors

        public DebugStreamData()
        {
        }

        #endregion
    }
}
