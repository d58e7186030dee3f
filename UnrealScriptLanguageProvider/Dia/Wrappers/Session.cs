using Microsoft.VisualStudio;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    /// <summary>
    /// A query session opened on a data source; the other wrappers of its records keep it.
    /// </summary>
    public class Session : ComWrapper<IDiaSession>
    {
        #region Fields
        private readonly DataSource _dataSource;

        private readonly IDiaSession _session;
        #endregion

        #region Constructors
        public Session(DataSource dataSource)
        {
            if (dataSource == null)
            {
                throw new System.ArgumentNullException("dataSource");
            }

            _dataSource = dataSource;

            ErrorHandler.ThrowOnFailure(_dataSource.ComObject.openSession(out _session));
        }
        #endregion

        #region ComWrapper<IDiaSession> Members
        public override IDiaSession ComObject
        {
            get { return _session; }
        }
        #endregion
    }
}
