/*
 * Exposes a DIA session's address-map settings as .NET properties. The constructor views the
 * session's COM object as IDiaAddressMap. Each property getter and setter forwards directly to the
 * matching get_ or put_ call, and failing HRESULTs are turned into exceptions.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    public class AddressMap : ComWrapper<IDiaAddressMap>
    {
        #region Fields
        /// <summary>
        /// The session this map was obtained from; it is only read in the constructor.
        /// </summary>
        private readonly Session _session;

        private readonly IDiaAddressMap _addressMap;
        #endregion

        #region Constructors
        internal AddressMap(Session session)
        {
            if (session == null)
            {
                throw new System.ArgumentNullException("session");
            }

            _session = session;

            // The 'as' cast yields null if the session object does not implement IDiaAddressMap,
            // and later property accesses then throw NullReferenceException.
            _addressMap = _session.ComObject as IDiaAddressMap;
        }
        #endregion

        #region Properties
        public bool AddressMapEnabled
        {
            get
            {
                bool value;

                Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(_addressMap.get_addressMapEnabled(out value));

                return value;
            }
            set
            {
                // The setting changes the session's own COM object, because _addressMap is that
                // same object seen through another interface.
                Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(_addressMap.put_addressMapEnabled(value));
            }
        }

        public bool RelativeVirtualAddressEnabled
        {
            get
            {
                bool value;

                Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(_addressMap.get_relativeVirtualAddressEnabled(out value));

                return value;
            }
            set
            {
                Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(_addressMap.put_relativeVirtualAddressEnabled(value));
            }
        }

        public uint ImageAlignment
        {
            get
            {
                uint value;

                Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(_addressMap.get_imageAlign(out value));

                return value;
            }
            set
            {
                // Forwards the alignment value unchanged; no range or power-of-two check happens
                // on this side.
                Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(_addressMap.put_imageAlign(value));
            }
        }
        #endregion

        #region ComWrapper<IDiaAddressMap> Members
        public override IDiaAddressMap ComObject
        {
            get { return _addressMap; }
        }
        #endregion
    }
}
