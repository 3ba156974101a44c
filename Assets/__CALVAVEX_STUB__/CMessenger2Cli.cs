/*
 * Decodes messenger-service replies with a one-entry handler table. After SetStubInfo,
 * StubDispatch reads the protocol id and, for 2100, calls ResponseFrontBoard.
 */
using System;
using System.Collections.Generic;

namespace __CALVAVEX_STUB__
{
    public class CMessenger2Cli
    {
        BaseNet _kIf;
        ushort _ushProtocol;
        Dictionary<uint, Func<CIn, bool>> _dicFunction = new Dictionary<uint, Func<CIn, bool>>();
        CIn _kIn = new CIn();

        public CMessenger2Cli(BaseNet kNet)
        {
            _kIf = kNet;
            InitFunction();
        }
        
        public static ushort __ENUM_FUNCTION_TYPE_ResponseFrontBoard__=2100;
        public static ushort __END__=2101;

        public ushort Protocol { get { return _ushProtocol; } }
        /// <summary>
        /// Ids of 2101 and above return -3; any other id below 2101 returns -4, since only 2100 is
        /// registered.
        /// </summary>
        public int StubDispatch()
        {
            if ( !_kIn.Pop(out _ushProtocol).IsValid() ) { return -2; }
            if ( _ushProtocol >= __END__ ) { return -3; }  
            if ( false == _dicFunction.ContainsKey(_ushProtocol) ) { return -4; }
            return _dicFunction[_ushProtocol](_kIn)?1:-1;
        }
        public void SetStubInfo(byte[] abRcvBuff){  _kIn.SetBuffer(abRcvBuff); }
        
        public bool ResponseFrontBoard(CIn kIn){
            // Reads an int, then a length-prefixed byte array, and passes them to
            // BaseNet.ResponseFrontBoard.
            int a; int b; byte[] c;
            if (!kIn.Pop(out a).Pop(out b, out c).IsValid()) { return false; }
            return _kIf.ResponseFrontBoard(a, b, c);
        }
        
        void InitFunction()
        {
            _dicFunction.Add(2100, ResponseFrontBoard);
        }
    }
}
