/*
 * Serializes client requests to the message service with the same pattern as the login requests.
 * Each method calls ResetSeek on the shared COut, pushes its arguments and returns false if the
 * writer is invalid; otherwise it sends with function ids 1500 to 1504.
 */
using System.Linq;
using System.Net.Sockets;

namespace __CALVAVEX_PROXY__
{
    public class CCli2Message
    {
        BaseNet _kIf;
        COut _kOut = new COut();

        public CCli2Message(BaseNet kNet) { _kIf = kNet; }
        /// <summary>
        /// These ids mirror the literals passed to Send below.
        /// </summary>
        public static ushort __ENUM_FUNCTION_TYPE_RequestGetInfoTeamLetterBox__=1500;
        public static ushort __ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox__=1501;
        public static ushort __ENUM_FUNCTION_TYPE_RequestLetterBoxCount__=1502;
        public static ushort __ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox2__=1503;
        public static ushort __ENUM_FUNCTION_TYPE_RequestCoupon__=1504;
        
        /// <summary>
        /// Takes no arguments: the IsValid check runs on an empty payload, and the request carries
        /// only its id.
        /// </summary>
        public bool RequestGetInfoTeamLetterBox(byte _byServiceType_)
        {
            _kOut.ResetSeek();
            if ( !_kOut.IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 1500, _kOut.ToArray() );
        }
        /// <summary>
        /// Same payload as RequestPopLetterTeamLetterBox2; only the id differs (1501 versus 1503).
        /// </summary>
        public bool RequestPopLetterTeamLetterBox(byte _byServiceType_,int _LenData, byte[] _pszData)
        {
            _kOut.ResetSeek();
            if ( !_kOut.Push(_LenData,_pszData).IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 1501, _kOut.ToArray() );
        }
        /// <summary>
        /// Also sends no arguments.
        /// </summary>
        public bool RequestLetterBoxCount(byte _byServiceType_)
        {
            _kOut.ResetSeek();
            if ( !_kOut.IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 1502, _kOut.ToArray() );
        }
        public bool RequestPopLetterTeamLetterBox2(byte _byServiceType_,int _LenData, byte[] _pszData)
        {
            _kOut.ResetSeek();
            if ( !_kOut.Push(_LenData,_pszData).IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 1503, _kOut.ToArray() );
        }
        /// <summary>
        /// The coupon number is sent as its length followed by its bytes.
        /// </summary>
        public bool RequestCoupon(byte _byServiceType_,int nLenCouponNumber, byte[] pszCouponNumber)
        {
            _kOut.ResetSeek();
            if ( !_kOut.Push(nLenCouponNumber, pszCouponNumber).IsValid()) { return false; }
            return _kIf.Send(_byServiceType_, 1504, _kOut.ToArray() );
        }
    }
}
