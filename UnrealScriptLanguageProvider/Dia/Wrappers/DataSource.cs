/*
 * Wraps an IDiaDataSource, either one handed in by the caller or a new one loaded from a PDB file,
 * and serves as the starting point for opening sessions over that data. Both constructors reject
 * null arguments with ArgumentNullException.
 */
using Microsoft.VisualStudio;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    public class DataSource : ComWrapper<IDiaDataSource>
    {
        #region Fields
        private readonly IDiaDataSource _dataSource;
        #endregion

        #region Constructors
        public DataSource(IDiaDataSource dataSource)
        {
            if (dataSource == null)
            {
                throw new System.ArgumentNullException("dataSource");
            }

            _dataSource = dataSource;
        }

        public DataSource(string pdbPath)
        {
            if (pdbPath == null)
            {
                throw new System.ArgumentNullException("pdbPath");
            }

            // A new DIA COM instance is created for each DataSource built from a path.
            _dataSource = (IDiaDataSource)(object)new DiaSource();

            // A PDB that fails to load throws here, so this constructor never returns a source
            // without loaded data.
            ErrorHandler.ThrowOnFailure(_dataSource.loadDataFromPdb(pdbPath));
        }
        #endregion

        #region Properties
        public string LastError
        {
            get
            {
                string value;

                // Reading LastError is itself a COM call, so it can throw like any other wrapped
                // call.
                ErrorHandler.ThrowOnFailure(_dataSource.get_lastError(out value));

                return value;
            }
        }
        #endregion

        #region ComWrapper<IDiaDataSource> Members
        public override IDiaDataSource ComObject
        {
            get { return _dataSource; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Opens a new debug session from the data source.
        /// </summary>
        /// <returns>
        /// Returns a new <see cref="Session"/>.
        /// </returns>
        public Session OpenSession() { return new Session(this); }
        #endregion
    }

}
