/*
 * Wraps one DIA source-file record and keeps the session it belongs to alongside it. FileName
 * reads the name through the COM interface on each access rather than caching it.
 */
using Microsoft.VisualStudio;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    /// <summary>
    /// One source file of a session, as a line-number record names it.
    /// </summary>
    public class SourceFile : ComWrapper<IDiaSourceFile>
    {
        #region Fields
        private readonly IDiaSourceFile _sourceFile;

        private readonly Session _session;
        #endregion

        #region Constructors
        /// <summary>
        /// Both arguments are required. A null one throws ArgumentNullException before any field is
        /// set.
        /// </summary>
        public SourceFile(IDiaSourceFile sourceFile, Session session)
        {
            if (sourceFile == null)
            {
                throw new System.ArgumentNullException("sourceFile");
            }

            if (session == null)
            {
                throw new System.ArgumentNullException("session");
            }

            _sourceFile = sourceFile;
            _session = session;
        }
        #endregion

        #region Properties
        public string FileName
        {
            get
            {
                string value;

                // ThrowOnFailure turns a failing HRESULT into an exception. A success code passes
                // through and the getter returns whatever name the record gave.
                ErrorHandler.ThrowOnFailure(_sourceFile.get_fileName(out value));

                return value;
            }
        }
        #endregion

        #region ComWrapper<IDiaSourceFile> Members
        public override IDiaSourceFile ComObject
        {
            get { return _sourceFile; }
        }
        #endregion
    }
}
