/*
 * Serializes client requests to the login service. Every method calls ResetSeek on the one shared
 * COut writer, then pushes its arguments in a fixed order, each length written next to its byte
 * array. If the writer reports an invalid state, the method returns false without sending.
 * Otherwise BaseNet.Send gets the service type, the numeric function id matching the static
 * constants 1 to 6, and the written bytes. Because the writer is shared, each request is built and
 * turned into an array before the next one starts.
 */
using System.Linq;
using System.Net.Sockets;

namespace __CALVAVEX_PROXY__
{
    public class CCli2Login
    {
        BaseNet _kIf;
        COut _kOut = new COut();

        public CCli2Login(BaseNet kNet) { _kIf = kNet; }
        /// <summary>
        /// Function ids; the Send calls below pass the same numbers as literals.
        /// </summary>
        public static ushort __ENUM_FUNCTION_TYPE_RequestLogin__=1;
        public static ushort __ENUM_FUNCTION_TYPE_RequestLoginEx__=2;
        public static ushort __ENUM_FUNCTION_TYPE_RequestRegisterGuest__=3;
        public static ushort __ENUM_FUNCTION_TYPE_RequestLoginExFroDev__=4;
        public static ushort __ENUM_FUNCTION_TYPE_RequestGoogleLogin__=5;
        public static ushort __ENUM_FUNCTION_TYPE_RequestAfricaLogin__=6;
        
        /// <summary>
        /// Payload is the login id length and bytes, then the password length and bytes, then the
        /// client version.
        /// </summary>
        public bool RequestLogin(byte _byServiceType_,int _lenLoginID, byte[] _pLoginID, int _LenPW, byte[] _pLoginPW, int _clientVersion)
        {
            _kOut.ResetSeek();
            if ( !_kOut.Push(_lenLoginID,_pLoginID).Push(_LenPW,_pLoginPW).Push(_clientVersion).IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 1, _kOut.ToArray() );
        }
        /// <summary>
        /// Payload order is login id, token, device token, user type, OS, then client version.
        /// </summary>
        public bool RequestLoginEx(byte _byServiceType_,int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken, int nLenDeviceToken, byte[] pchDeviceToken, byte byUserType, byte byOs, int _clientVersion)
        {
            _kOut.ResetSeek();
            if ( !_kOut.Push(_lenLoginID,_pLoginID).Push(_LenToken,_pLoginToken).Push(nLenDeviceToken, pchDeviceToken).Push(byUserType).Push(byOs).Push(_clientVersion).IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 2, _kOut.ToArray() );
        }
        public bool RequestRegisterGuest(byte _byServiceType_,int nLenDeviceToken, byte[] pchDeviceToken, byte byOs)
        {
            _kOut.ResetSeek();
            if ( !_kOut.Push(nLenDeviceToken, pchDeviceToken).Push(byOs).IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 3, _kOut.ToArray() );
        }
        /// <summary>
        /// Same payload as RequestLoginEx, sent under id 4.
        /// </summary>
        public bool RequestLoginExFroDev(byte _byServiceType_,int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken, int nLenDeviceToken, byte[] pchDeviceToken, byte byUserType, byte byOs, int _clientVersion)
        {
            _kOut.ResetSeek();
            if ( !_kOut.Push(_lenLoginID,_pLoginID).Push(_LenToken,_pLoginToken).Push(nLenDeviceToken, pchDeviceToken).Push(byUserType).Push(byOs).Push(_clientVersion).IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 4, _kOut.ToArray() );
        }
        /// <summary>
        /// Carries only the id and token, with no device, OS or version fields.
        /// </summary>
        public bool RequestGoogleLogin(byte _byServiceType_,int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
        {
            _kOut.ResetSeek();
            if ( !_kOut.Push(_lenLoginID,_pLoginID).Push(_LenToken,_pLoginToken).IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 5, _kOut.ToArray() );
        }
        /// <summary>
        /// Same as RequestGoogleLogin plus a trailing OS byte.
        /// </summary>
        public bool RequestAfricaLogin(byte _byServiceType_,int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken, byte byOs)
        {
            _kOut.ResetSeek();
            if ( !_kOut.Push(_lenLoginID,_pLoginID).Push(_LenToken,_pLoginToken).Push(byOs).IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 6, _kOut.ToArray() );
        }
    }
}
