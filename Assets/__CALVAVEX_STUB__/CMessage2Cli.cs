/*
 * Decodes message-service replies the same way. SetStubInfo loads the buffer, and StubDispatch
 * pops a ushort id and checks it against __END__ (1556) and the handler table. It returns -2, -3
 * or -4 on failure, or 1 or -1 from the handler, which pops its fields and forwards them to
 * BaseNet.
 */
using System;
using System.Collections.Generic;

namespace __CALVAVEX_STUB__
{
    public class CMessage2Cli
    {
        BaseNet _kIf;
        ushort _ushProtocol;
        /// <summary>
        /// Keyed by protocol id and reused for every dispatch, as is the single CIn reader.
        /// </summary>
        Dictionary<uint, Func<CIn, bool>> _dicFunction = new Dictionary<uint, Func<CIn, bool>>();
        CIn _kIn = new CIn();

        public CMessage2Cli(BaseNet kNet)
        {
            _kIf = kNet;
            InitFunction();
        }
        
        public static ushort __ENUM_FUNCTION_TYPE_ResponseGetInfoTeamLetterBox__=1550;
        public static ushort __ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox__=1551;
        public static ushort __ENUM_FUNCTION_TYPE_ResponseLetterBoxCount__=1552;
        public static ushort __ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox2__=1553;
        public static ushort __ENUM_FUNCTION_TYPE_ResponseCoupon__=1554;
        public static ushort __ENUM_FUNCTION_TYPE_ResponseGoldenBallBonus__=1554;
        /// <summary>
        /// Ids at or above this value are rejected before the table lookup.
        /// </summary>
        public static ushort __END__=1556;

        public ushort Protocol { get { return _ushProtocol; } }
        /// <summary>
        /// For 1555 the table routes to ResponseGoldenBallBonus, which pops four ints; 1556 returns
        /// -3 and 1549 returns -4.
        /// </summary>
        public int StubDispatch()
        {
            if ( !_kIn.Pop(out _ushProtocol).IsValid() ) { return -2; }
            if ( _ushProtocol >= __END__ ) { return -3; }  
            if ( false == _dicFunction.ContainsKey(_ushProtocol) ) { return -4; }
            return _dicFunction[_ushProtocol](_kIn)?1:-1;
        }
        public void SetStubInfo(byte[] abRcvBuff){  _kIn.SetBuffer(abRcvBuff); }
        
        public bool ResponseGetInfoTeamLetterBox(CIn kIn){
            int a; byte[] b;
            // Handlers here pop a length together with its byte array in a single call.
            if (!kIn.Pop(out a, out b).IsValid()) { return false; }
            return _kIf.ResponseGetInfoTeamLetterBox(a, b);
        }
        public bool ResponsePopLetterTeamLetterBox(CIn kIn){
            int a; byte[] b;
            if (!kIn.Pop(out a, out b).IsValid()) { return false; }
            return _kIf.ResponsePopLetterTeamLetterBox(a, b);
        }
        /// <summary>
        /// Carries a single int.
        /// </summary>
        public bool ResponseLetterBoxCount(CIn kIn){
            int a;
            if (!kIn.Pop(out a).IsValid()) { return false; }
            return _kIf.ResponseLetterBoxCount(a);
        }
        public bool ResponsePopLetterTeamLetterBox2(CIn kIn){
            int a; byte[] b;
            if (!kIn.Pop(out a, out b).IsValid()) { return false; }
            return _kIf.ResponsePopLetterTeamLetterBox2(a, b);
        }
        public bool ResponseCoupon(CIn kIn){
            int a; byte[] b; int c;
            // Reads a length-prefixed byte array followed by an int.
            if (!kIn.Pop(out a, out b).Pop(out c).IsValid()) { return false; }
            return _kIf.ResponseCoupon(a, b, c);
        }
        /// <summary>
        /// Four ints, read in order and passed on unchanged.
        /// </summary>
        public bool ResponseGoldenBallBonus(CIn kIn){
            int a; int b; int c; int d;
            if (!kIn.Pop(out a).Pop(out b).Pop(out c).Pop(out d).IsValid()) { return false; }
            return _kIf.ResponseGoldenBallBonus(a, b, c, d);
        }
        
        /// <summary>
        /// Routing uses these literal keys, 1550 to 1555, not the static id fields above.
        /// </summary>
        void InitFunction()
        {
            _dicFunction.Add(1550, ResponseGetInfoTeamLetterBox);
            _dicFunction.Add(1551, ResponsePopLetterTeamLetterBox);
            _dicFunction.Add(1552, ResponseLetterBoxCount);
            _dicFunction.Add(1553, ResponsePopLetterTeamLetterBox2);
            _dicFunction.Add(1554, ResponseCoupon);
            _dicFunction.Add(1555, ResponseGoldenBallBonus);
        }
    }
}
