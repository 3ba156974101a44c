/*
 * Exposes a native scripting plugin to Unity C# code through P/Invoke declarations, and registers
 * C# callbacks that scripts can call by name. SetFunc gives the native side a delegate bound to
 * the single static TcCallBack for every name, and stores one binding object per name in a static
 * dictionary. When a script calls a registered name, TcCallBack looks the name up. The binding's
 * GlueCall then reads the arguments from the native stack by position, converts them with
 * GetValueFromLuaStack, and invokes the user callback, returning its int result or 0. All
 * registration state is static and keyed by name alone, so it is shared across every IntPtr
 * handle.
 */
using System;

using System.Collections.Generic;

using System.Runtime.InteropServices;

using UnityEngine;

namespace CalvavexVMInterface
{


   


    /// <summary>
    /// Static-only wrapper: it holds no instance state, and every method is static.
    /// </summary>
    public class CalvavexVMDLL
    {


        #region 原始DLL方法声明


        /// <summary>
        /// The runtime resolves this library name for each platform, and every entry point below
        /// binds to this one plugin.
        /// </summary>
        private const string TC_DLL = "CalvavexVm_plugin";




		[DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "LoadGlueFunction")]
		public static extern void LoadGlueFunction(IntPtr p);




        /// <summary>
        /// nId is the key that RemoveScript and Execute take to address the loaded script; the bool
        /// comes straight from the native call.
        /// </summary>
        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "LoadScript")]

        public static extern bool LoadScript(IntPtr p, int nId, string strScript);

		[DllImport (TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "RemoveScript")]
		public static extern bool RemoveScript(IntPtr p, int nId);

		[DllImport (TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "RemoveScriptAll")]
		public static extern void RemoveScriptAll(IntPtr p);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Execute")]

        public static extern bool Execute(IntPtr p, int nId);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ExecuteAll")]
        public static extern void ExecuteAll(IntPtr p);
       

        /// <summary>
        /// Passes a managed delegate to native code as a function pointer. Use SetFunc rather than
        /// calling this directly: SetFunc keeps the delegate referenced through a binding, and a
        /// delegate with no managed reference can be garbage-collected while native code still
        /// holds its pointer.
        /// </summary>
        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetFunction")]

        public static extern void SetFunction(IntPtr p, string strFnName, CalvavexVMCSFunction Fn);


		/// <summary>
		/// The name is marshaled as an ANSI C string. RemoveFn calls this only after it drops the
		/// managed binding for the name.
		/// </summary>
		[DllImport (TC_DLL, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool RemoveFunction(IntPtr p,[MarshalAs(UnmanagedType.LPStr)]string strFnName);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClearFunction(IntPtr p);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Init();


        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Destroy")]

        public static extern void Destroy(IntPtr p);


        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackCount")]

        public static extern int GetStackCount(IntPtr p);

        /// <summary>
        /// Returns a raw int that GetValueFromLuaStack casts to _VMCTRL_TYPE_T; nIdx is the
        /// zero-based argument position that GlueCall passes.
        /// </summary>
        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackType")]

        public static extern int GetStackType(IntPtr p, int nIdx);

        /// <summary>
        /// Returns a signed byte; GetValueFromLuaStack uses it for both the CHAR and SBYTE tags.
        /// </summary>
        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackCharValue")]

        public static extern sbyte GetStackCharValue(IntPtr p, int nIdx);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackByteValue")]

        public static extern byte GetStackByteValue(IntPtr p, int nIdx);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackShortValue")]

        public static extern short GetStackShortValue(IntPtr p, int nIdx);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackUshortValue")]

        public static extern ushort GetStackUshortValue(IntPtr p, int nIdx);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackIntValue")]

        public static extern int GetStackIntValue(IntPtr p, int nIdx);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackUintValue")]
        public static extern uint GetStackUintValue(IntPtr p, int nIdx);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackI64Value")]

        public static extern Int64 GetStackI64Value(IntPtr p, int nIdx);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackUi64Value")]

        public static extern UInt64 GetStackUi64Value(IntPtr p, int nIdx);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackFloatValue")]

        public static extern float GetStackFloatValue(IntPtr p, int nIdx);

        [DllImport(TC_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetStackDoubleValue")]

        public static extern double GetStackDoubleValue(IntPtr p, int nIdx);
        #endregion


        #region 包装方法
        /// <summary>
        /// Maps each script-visible function name to the binding that TcCallBack dispatches to. It
        /// is keyed by name only, so a name registered on two handles keeps only the latest binding
        /// here.
        /// </summary>
        static Dictionary<string, IBindBase> _dicdelegateTmp = new Dictionary<string, IBindBase>();

        /// <summary>
        /// Bindings replaced in _dicdelegateTmp, kept so their delegates stay reachable.
        /// </summary>
        static List<IBindBase> _replacedBindings = new List<IBindBase>();

        /* 
			C#中转函数,当(CalvavexVM脚本中或内部)调用到函数名为strFnName时,实际上只到这一层,再由其间接转换到注册的函数

		
		*/
        static int TcCallBack(IntPtr vmState, string strFnName)
        {
            // Every registered name is bound natively to this same method, so the name argument is
            // what selects the C# callback. A null or unregistered name returns 0 without calling
            // anything, and a script cannot tell that apart from a callback that returned 0.
            if (strFnName == null)
                return 0;
            if (!_dicdelegateTmp.ContainsKey(strFnName))
                return 0;
            return _dicdelegateTmp[strFnName].GlueCall(vmState);
        }

        /// <summary>
        /// Type tags as returned by GetStackType. Several tags share one accessor, so the numeric
        /// value chooses the reader, not a distinct C# type for each tag.
        /// </summary>
        enum _VMCTRL_TYPE_T
        {
            _VMCTRL_TYPE_NONE = 0,

            _VMCTRL_TYPE_CHAR = 1,

            _VMCTRL_TYPE_SBYTE = 2,

            _VMCTRL_TYPE_BYTE = 3,

            _VMCTRL_TYPE_SHORT = 4,

            _VMCTRL_TYPE_USHORT = 5,

            _VMCTRL_TYPE_INT = 6,

            _VMCTRL_TYPE_UINT = 7,

            _VMCTRL_TYPE_LONG = 8,

            _VMCTRL_TYPE_ULONG = 9,

            _VMCTRL_TYPE_FLOAT = 10,

            _VMCTRL_TYPE_INT16 = 11,

            _VMCTRL_TYPE_INT32 = 12,

            _VMCTRL_TYPE_INT64 = 13,

            _VMCTRL_TYPE_UINT16 = 14,

            _VMCTRL_TYPE_UINT32 = 15,

            _VMCTRL_TYPE_UINT64 = 16,

            _VMCTRL_TYPE_DOUBLE = 17,
        }



        /// <summary>
        /// Reads one stack slot as a boxed value whose C# type follows the slot's tag. For example,
        /// tag 6 (INT) reads with GetStackIntValue and returns a boxed int, and tag 13 (INT64)
        /// returns a boxed Int64. The boxed type matters because callers unbox with a direct cast,
        /// which succeeds only when the requested type matches exactly.
        /// </summary>
        static object GetValueFromLuaStack(IntPtr vmState, int index)
        {
            _VMCTRL_TYPE_T type = (_VMCTRL_TYPE_T)GetStackType(vmState, index);
            switch (type)
            {
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_CHAR:
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_SBYTE:
                    // CHAR and SBYTE are both read as signed, so a callback parameter of type byte
                    // fails its cast for a CHAR slot.
                    return Convert.ChangeType(GetStackCharValue(vmState, index), typeof(sbyte));
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_BYTE:
                    return Convert.ChangeType(GetStackByteValue(vmState, index), typeof(byte));
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_SHORT:
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_INT16:
                    return Convert.ChangeType(GetStackShortValue(vmState, index), typeof(short));
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_USHORT:
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_UINT16:
                    return Convert.ChangeType(GetStackUshortValue(vmState, index), typeof(ushort));
                // LONG and INT32 share the 32-bit int reader with INT, and the unsigned group
                // below shares the 32-bit uint reader, so only INT64 and UINT64 produce 64-bit
                // values.
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_INT:
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_LONG:
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_INT32:
                    return Convert.ChangeType(GetStackIntValue(vmState, index), typeof(int));
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_UINT:
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_ULONG:
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_UINT32:
                    return Convert.ChangeType(GetStackUintValue(vmState, index), typeof(uint));
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_INT64:
                    return Convert.ChangeType(GetStackI64Value(vmState, index), typeof(Int64));
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_UINT64:
                    return Convert.ChangeType(GetStackUi64Value(vmState, index), typeof(UInt64));
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_FLOAT:
                    return Convert.ChangeType(GetStackFloatValue(vmState, index), typeof(float));
                case _VMCTRL_TYPE_T._VMCTRL_TYPE_DOUBLE:
                    return Convert.ChangeType(GetStackDoubleValue(vmState, index), typeof(double));
                default:
                    Debug.Log("is not Type " + index);
                    break;
            }
            // An unknown tag, including NONE (0), is logged and yields a boxed int 0. A callback
            // whose parameter is int receives 0, while a parameter of any other type fails its
            // cast.
            return Convert.ChangeType(0, typeof(int));
        }
        #region 内部包装classes

        /// <summary>
        /// The latest registration of a name replaces the earlier one here. The earlier binding is
        /// kept so its delegate stays reachable for any handle that may still call it.
        /// </summary>
        static void AddDelegate(string strFnName, IBindBase Fn)
        {
            // A replaced binding moves to _replacedBindings. Nothing in this class removes entries
            // from that list, so each re-registration of an existing name adds one entry.
            if (_dicdelegateTmp.ContainsKey(strFnName))
            {
                _replacedBindings.Add(_dicdelegateTmp[strFnName]);
            }
            _dicdelegateTmp[strFnName] = Fn;
        }
        #endregion

        /// <summary>
        /// Returns false without touching native state when the name has no managed binding.
        /// Otherwise it drops the binding first and returns the result of the native
        /// RemoveFunction.
        /// </summary>
        public static bool RemoveFn(IntPtr p, string strFnName)
        {
            if (!_dicdelegateTmp.ContainsKey(strFnName)) return false;
            RemoveDelegate(strFnName); 
            return RemoveFunction(p, strFnName);
        }


        /// <summary>
        /// Returns false for an unknown name, and otherwise the result of Dictionary.Remove.
        /// </summary>
        static bool RemoveDelegate(string strFnName)
        {
            if (!_dicdelegateTmp.ContainsKey(strFnName)) return false;
            _dicdelegateTmp[strFnName] = null;
            return _dicdelegateTmp.Remove(strFnName);
        }

        /// <summary>
        /// Clears only the native registrations; the bindings in _dicdelegateTmp and
        /// _replacedBindings stay in place.
        /// </summary>
        public static void ClearFn(IntPtr p)
        {

            ClearFunction(p);

        }


        /// <summary>
        /// Registers a parameterless callback. Every overload takes the same three steps: create a
        /// fresh delegate to TcCallBack, pass it to native SetFunction under the name, then store a
        /// binding that holds both the user callback and that delegate. The binding's m_csFunction
        /// field is what keeps the delegate given to native code reachable.
        /// </summary>
        static public void SetFunc(
            IntPtr p,
            string strFnName,
            CalvavexVMInterface.CallBackFn Fn)
        {
            CalvavexVMCSFunction CalvavexVM_Fn = new CalvavexVMCSFunction(TcCallBack);
            SetFunction(p, strFnName, CalvavexVM_Fn);
            AddDelegate(strFnName, new CBind(Fn, CalvavexVM_Fn));
        }

        /// <summary>
        /// The type arguments decide how each stack slot is unboxed. P1 must match the boxed type
        /// that GetValueFromLuaStack produces for slot 0, such as int for tag 6; otherwise the call
        /// logs an InvalidCastException and returns 0.
        /// </summary>
        static public void SetFunc<P1>(
            IntPtr p,
            string strFnName,
            CalvavexVMInterface.CallBackFn<P1> Fn)
        {
            CalvavexVMCSFunction CalvavexVM_Fn = new CalvavexVMCSFunction(TcCallBack);
            SetFunction(p, strFnName, CalvavexVM_Fn);
            AddDelegate(strFnName, new CBind<P1>(Fn, CalvavexVM_Fn));
        }

        static public void SetFunc<P1, P2>(
            IntPtr p,
            string strFnName,
            CalvavexVMInterface.CallBackFn<P1, P2> Fn)
        {
            CalvavexVMCSFunction CalvavexVM_Fn = new CalvavexVMCSFunction(TcCallBack);
            SetFunction(p, strFnName, CalvavexVM_Fn);
            AddDelegate(strFnName, new CBind<P1, P2>(Fn, CalvavexVM_Fn));
        }


        static public void SetFunc<P1, P2, P3>(
            IntPtr p,
            string strFnName,
            CalvavexVMInterface.CallBackFn<P1, P2, P3> Fn)
        {
            CalvavexVMCSFunction CalvavexVM_Fn = new CalvavexVMCSFunction(TcCallBack);
            SetFunction(p, strFnName, CalvavexVM_Fn);
            AddDelegate(strFnName, new CBind<P1, P2, P3>(Fn, CalvavexVM_Fn));
        }


        static public void SetFunc<P1, P2, P3, P4>(
            IntPtr p,
            string strFnName,
            CalvavexVMInterface.CallBackFn<P1, P2, P3, P4> Fn)
        {
            CalvavexVMCSFunction CalvavexVM_Fn = new CalvavexVMCSFunction(TcCallBack);
            SetFunction(p, strFnName, CalvavexVM_Fn);
            AddDelegate(strFnName, new CBind<P1, P2, P3, P4>(Fn, CalvavexVM_Fn));
        }


        static public void SetFunc<P1, P2, P3, P4, P5>(
            IntPtr p,
            string strFnName,
            CalvavexVMInterface.CallBackFn<P1, P2, P3, P4, P5> Fn)
        {
            CalvavexVMCSFunction CalvavexVM_Fn = new CalvavexVMCSFunction(TcCallBack);
            SetFunction(p, strFnName, CalvavexVM_Fn);
            AddDelegate(strFnName, new CBind<P1, P2, P3, P4, P5>(Fn, CalvavexVM_Fn));
        }



        /// <summary>
        /// Common entry point TcCallBack uses, so one dictionary can hold bindings of any arity.
        /// </summary>
        public interface IBindBase
        {
            int GlueCall(IntPtr vmState);
        }


        /// <summary>
        /// Binding for zero-argument callbacks; its GlueCall ignores vmState and reads nothing from
        /// the stack.
        /// </summary>
        public class CBind : IBindBase
        {
            public CallBackFn m_fCall;

            public CalvavexVMCSFunction m_csFunction;



            public CBind(CallBackFn call, CalvavexVMCSFunction csFunction)
            {
                // Wraps the given delegate in a new delegate instance of the same type, which
                // invokes the same target methods.
                m_fCall = new CallBackFn(call);

                m_csFunction = csFunction;
            }
            /// <summary>
            /// Any exception thrown by the callback is logged and becomes a return value of 0, so
            /// it does not propagate back into native code.
            /// </summary>
            public int GlueCall(IntPtr vmState)
            {
                try
                {
                    return m_fCall();
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                }
                return 0;
            }
        }


        public class CBind<P> : IBindBase
        {

            public CallBackFn<P> m_fCall;
            public CalvavexVMCSFunction m_csFunction;

            public CBind(CallBackFn<P> call, CalvavexVMCSFunction csFunction)
            {
                m_fCall = new CallBackFn<P>(call);

                m_csFunction = csFunction;

            }



            public int GlueCall(IntPtr vmState)
            {
                try
                {
                    // Slot 0 is read and unboxed to P. If P does not match the slot's tag, the
                    // cast throws InvalidCastException, and the catch below returns 0 without
                    // calling the callback.
                    P param1 = (P)CalvavexVMDLL.GetValueFromLuaStack(vmState, 0);
                    return m_fCall(param1);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                }
                return 0;
            }
        }



        /// <summary>
        /// Two-argument binding; stack slots 0 and 1 map to P1 and P2 in order.
        /// </summary>
        public class CBind<P1, P2> : IBindBase
        {

            public CallBackFn<P1, P2> m_fCall;

            public CalvavexVMCSFunction m_csFunction;

            public CBind(CallBackFn<P1, P2> call, CalvavexVMCSFunction csFunction)
            {


                m_fCall = new CallBackFn<P1, P2>(call);

                m_csFunction = csFunction;


            }


            public int GlueCall(IntPtr vmState)
            {
                try
                {

                    // Arguments are read and unboxed left to right before the callback runs, so a
                    // bad slot stops the call before any user code executes.
                    P1 param1 = (P1)CalvavexVMDLL.GetValueFromLuaStack(vmState, 0);
                    P2 param2 = (P2)CalvavexVMDLL.GetValueFromLuaStack(vmState, 1);

                    return m_fCall(param1, param2);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                }
                return 0;
            }
        }



        /// <summary>
        /// Three-argument binding reading slots 0 to 2. Unlike the one- and two-argument versions,
        /// it returns 0 from inside the catch, with the same result.
        /// </summary>
        public class CBind<P1, P2, P3> : IBindBase
        {

            public CallBackFn<P1, P2, P3> m_fCall;
            public CalvavexVMCSFunction m_csFunction;

            public CBind(CallBackFn<P1, P2, P3> call, CalvavexVMCSFunction csFunction)
            {


                m_fCall = new CallBackFn<P1, P2, P3>(call);

                m_csFunction = csFunction;


            }


            public int GlueCall(IntPtr vmState)
            {
                try
                {
                    P1 param1 = (P1)CalvavexVMDLL.GetValueFromLuaStack(vmState, 0);
                    P2 param2 = (P2)CalvavexVMDLL.GetValueFromLuaStack(vmState, 1);
                    P3 param3 = (P3)CalvavexVMDLL.GetValueFromLuaStack(vmState, 2);
                    return m_fCall(param1, param2, param3);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                    return 0;
                }
            }
        }



        /// <summary>
        /// Four-argument binding reading slots 0 to 3 in parameter order.
        /// </summary>
        public class CBind<P1, P2, P3, P4> : IBindBase
        {

            public CallBackFn<P1, P2, P3, P4> m_fCall;

            public CalvavexVMCSFunction m_csFunction;

            public CBind(CallBackFn<P1, P2, P3, P4> call, CalvavexVMCSFunction csFunction)
            {


                m_fCall = new CallBackFn<P1, P2, P3, P4>(call);

                m_csFunction = csFunction;


            }


            public int GlueCall(IntPtr vmState)
            {
                try
                {
                    P1 param1 = (P1)CalvavexVMDLL.GetValueFromLuaStack(vmState, 0);
                    P2 param2 = (P2)CalvavexVMDLL.GetValueFromLuaStack(vmState, 1);
                    P3 param3 = (P3)CalvavexVMDLL.GetValueFromLuaStack(vmState, 2);
                    P4 param4 = (P4)CalvavexVMDLL.GetValueFromLuaStack(vmState, 3);
                    return m_fCall(param1, param2, param3, param4);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                    return 0;
                }
            }
        }



        /// <summary>
        /// Five-argument binding, the largest arity SetFunc offers; slots 0 to 4 map to P1 through
        /// P5.
        /// </summary>
        public class CBind<P1, P2, P3, P4, P5> : IBindBase
        {

            public CallBackFn<P1, P2, P3, P4, P5> m_fCall;

            public CalvavexVMCSFunction m_csFunction;

            public CBind(CallBackFn<P1, P2, P3, P4, P5> call, CalvavexVMCSFunction csFunction)
            {
                m_fCall = new CallBackFn<P1, P2, P3, P4, P5>(call);
                m_csFunction = csFunction;
            }


            /// <summary>
            /// For example, with P1 to P5 all int and slot 2 tagged FLOAT, slot 2 yields a boxed
            /// float whose unboxing to int throws, so the method logs the exception and returns 0.
            /// </summary>
            public int GlueCall(IntPtr vmState)
            {
                try
                {
                    P1 param1 = (P1)CalvavexVMDLL.GetValueFromLuaStack(vmState, 0);
                    P2 param2 = (P2)CalvavexVMDLL.GetValueFromLuaStack(vmState, 1);
                    P3 param3 = (P3)CalvavexVMDLL.GetValueFromLuaStack(vmState, 2);
                    P4 param4 = (P4)CalvavexVMDLL.GetValueFromLuaStack(vmState, 3);
                    P5 param5 = (P5)CalvavexVMDLL.GetValueFromLuaStack(vmState, 4);

                    return m_fCall(param1, param2, param3, param4, param5);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                    return 0;
                }
            }
        }
        #endregion
    }
}
