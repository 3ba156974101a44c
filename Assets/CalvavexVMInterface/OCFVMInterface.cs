/*
 * Declares delegate shapes for crossing into native code. Each is marked Cdecl so an instance can
 * be marshalled to an unmanaged function pointer. The generic forms take zero to five arguments
 * and return int. A separate delegate passes a GameObject together with an untyped resource
 * object.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;


#region PluginVM

namespace CalvavexVMInterface
{
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CallBackFn();

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CallBackFn<T>( T P );

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CallBackFn<T1, T2>( T1 P1, T2 P2 );

[UnmanagedFunctionPointer( CallingConvention.Cdecl )]
	public delegate int CallBackFn<T1, T2, T3>( T1 P1, T2 P2, T3 P3 );

[UnmanagedFunctionPointer( CallingConvention.Cdecl )]
	public delegate int CallBackFn<T1, T2, T3, T4>( T1 P1, T2 P2, T3 P3, T4 P4 );

[UnmanagedFunctionPointer( CallingConvention.Cdecl )]
	public delegate int CallBackFn<T1, T2, T3, T4, T5>( T1 P1, T2 P2, T3 P3, T4 P4, T5 P5 );

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CalvavexVMCSFunction(IntPtr vmState, string strFnName);
}
#endregion


#region RPCClient
namespace ObjectManager
{
	public delegate void AsyncObjectCall( GameObject go, object resourceObject );
}
#endregion
