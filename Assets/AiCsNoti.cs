/*
 * Declares a managed callback type that native code can call through a function pointer.
 */
using UnityEngine;


using System.Runtime.InteropServices;

/// <summary>
/// Argument order and types must match the native caller exactly, or the values arrive misaligned.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void AiCSNoti(float fTime, int iPlayMode, int iNotiType, int iUserId1, int iUserId2, int iVal1, int iVal2, float fVal1, float fVal2, float fVal3, int iVal3, int iVal4, int iCheckTime, int iVal5, int iVal6, int iVal7, int iVal8, int iVal9, int iVal10, int iVal11, int iVal12, int iVal13, int iVal14, int iVal15, int iVal16, int iVal17, int iVal18);
