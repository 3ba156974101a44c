/*
 * Decodes login-service replies. SetStubInfo loads a received buffer into the CIn reader and must
 * come before StubDispatch. StubDispatch pops a ushort protocol id and calls the handler
 * registered for it. Each handler pops its fields and forwards them to the matching BaseNet
 * method.
 */
using System;
using System.Collections.Generic;

namespace __CALVAVEX_STUB__
{
    public class CLogin2Cli
    {
        BaseNet _kIf;
        ushort _ushProtocol;
        Dictionary<uint, Func<CIn, bool>> _dicFunction = new Dictionary<uint, Func<CIn, bool>>();
        CIn _kIn = new CIn();

        public CLogin2Cli(BaseNet kNet)
        {
            _kIf = kNet;
            InitFunction();
        }
        
        public static ushort __ENUM_FUNCTION_TYPE_ResponseLogin__=50;
        public static ushort __ENUM_FUNCTION_TYPE_DropNotiByLoginServer__=51;
        public static ushort __ENUM_FUNCTION_TYPE_ResponseRegisterGuest__=52;
        public static ushort __ENUM_FUNCTION_TYPE_ResponseGoogleLogin__=53;
        public static ushort __ENUM_FUNCTION_TYPE_ResponseAfricaLogin__=54;
        public static ushort __END__=55;

        public ushort Protocol { get { return _ushProtocol; } }
        /// <summary>
        /// Returns -2 if the id cannot be read and -3 if it is 55 or more. Returns -4 if no handler
        /// is registered (for example 49); otherwise 1 or -1 by the handler's result. Protocol
        /// keeps the id that was read even when dispatch fails.
        /// </summary>
        public int StubDispatch()
        {
            if ( !_kIn.Pop(out _ushProtocol).IsValid() ) { return -2; }
            if ( _ushProtocol >= __END__ ) { return -3; }  
            if ( false == _dicFunction.ContainsKey(_ushProtocol) ) { return -4; }
            return _dicFunction[_ushProtocol](_kIn)?1:-1;
        }
        public void SetStubInfo(byte[] abRcvBuff){  _kIn.SetBuffer(abRcvBuff); }
        
        public bool ResponseLogin(CIn kIn){
            int a; int b; byte[] c;
            // Reads an int, then a length-prefixed byte array.
            if (!kIn.Pop(out a).Pop(out b, out c).IsValid()) { return false; }
            return _kIf.ResponseLogin(a, b, c);
        }
        /// <summary>
        /// Reads nothing from the buffer.
        /// </summary>
        public bool DropNotiByLoginServer(CIn kIn){  return _kIf.DropNotiByLoginServer();  }
        public bool ResponseRegisterGuest(CIn kIn){
            int a; int b; byte[] c; int d; byte[] e;
            // Reads an int followed by two length-prefixed byte arrays; the Google and Africa
            // replies share this layout.
            if (!kIn.Pop(out a).Pop(out b, out c).Pop(out d, out e).IsValid()) { return false; }
            return _kIf.ResponseRegisterGuest(a, b, c, d, e);
        }
        public bool ResponseGoogleLogin(CIn kIn){
            int a; int b; byte[] c; int d; byte[] e;
            if (!kIn.Pop(out a).Pop(out b, out c).Pop(out d, out e).IsValid()) { return false; }
            return _kIf.ResponseGoogleLogin(a, b, c, d, e);
        }
        public bool ResponseAfricaLogin(CIn kIn){
            int a; int b; byte[] c; int d; byte[] e;
            if (!kIn.Pop(out a).Pop(out b, out c).Pop(out d, out e).IsValid()) { return false; }
            return _kIf.ResponseAfricaLogin(a, b, c, d, e);
        }
        
        /// <summary>
        /// Registers keys 50 to 54, one per handler; Add throws on a repeated key.
        /// </summary>
        void InitFunction()
        {
            _dicFunction.Add(50, ResponseLogin);
            _dicFunction.Add(51, DropNotiByLoginServer);
            _dicFunction.Add(52, ResponseRegisterGuest);
            _dicFunction.Add(53, ResponseGoogleLogin);
            _dicFunction.Add(54, ResponseAfricaLogin);
        }
    }
}
