/*
 * Pairs one DIA symbol record with the session it came from and exposes the raw interface through
 * ComObject. No symbol data is read here.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    /// <summary>
    /// One symbol of a session.
    /// </summary>
    public class Symbol : ComWrapper<IDiaSymbol>
    {
        #region Fields
        private readonly IDiaSymbol _symbol;

        private readonly Session _session;
        #endregion

        #region Constructors
        /// <summary>
        /// Both the record and its session are required. A null one throws ArgumentNullException
        /// before any field is set.
        /// </summary>
        public Symbol(IDiaSymbol symbol, Session session)
        {
            if (symbol == null)
            {
                throw new System.ArgumentNullException("symbol");
            }

            if (session == null)
            {
                throw new System.ArgumentNullException("session");
            }

            _symbol = symbol;
            _session = session;
        }
        #endregion

        #region ComWrapper<IDiaSymbol> Members
        public override IDiaSymbol ComObject
        {
            get { return _symbol; }
        }
        #endregion
    }
}
