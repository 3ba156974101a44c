/*
 * Declares the native entry points of the fcmai library, called through P/Invoke, that run a
 * match: starting it with a notification callback, advancing it by time, reading and writing
 * object positions and velocities by index, reading the match clock and the engine version, and
 * ending it. Each import uses the Cdecl calling convention and is bound to the library named by
 * LUADLL.
 */
using System.Runtime.InteropServices;

internal class FcmAi
{
    private const string BASEPATH = "";

    private const string LUADLL = "fcmai";
    private const string LUALIBDLL = "fcmai";

    /// <summary>
    /// The delegate is marshalled as a native function pointer, so the managed delegate must stay
    /// referenced while native code can still call it.
    /// </summary>
    [DllImport(LUADLL, EntryPoint = "BeginRandomMatch", CallingConvention = CallingConvention.Cdecl)]
    public extern static int BeginRandomMatch(AiCSNoti delegateNoti);

    /// <summary>
    /// A byte array reaches native code as a bare pointer, so its length travels separately in
    /// nLenMatchInfo.
    /// </summary>
    [DllImport(LUADLL, EntryPoint = "BeginMatch", CallingConvention = CallingConvention.Cdecl)]
    public extern static int BeginMatch(AiCSNoti delegateNoti, int nLenMatchInfo, byte[] pbyMatchInfoData);

    [DllImport(LUADLL, EntryPoint = "MatchingOfOrg", CallingConvention = CallingConvention.Cdecl)]
    public extern static int MatchingOfOrg(float fTime);

    [DllImport(LUADLL, EntryPoint = "EndMatch", CallingConvention = CallingConvention.Cdecl)]
    public extern static void EndMatch();

    /// <summary>
    /// Objects are addressed by integer index; FcmCallback treats index 0 as the object returned by
    /// GetBall.
    /// </summary>
    [DllImport(LUADLL, EntryPoint = "GetObjectX", CallingConvention = CallingConvention.Cdecl)]
    public extern static float GetObjectX(int nObj);

    [DllImport(LUADLL, EntryPoint = "GetObjectY", CallingConvention = CallingConvention.Cdecl)]
    public extern static float GetObjectY(int nObj);

    [DllImport(LUADLL, EntryPoint = "GetObjectZ", CallingConvention = CallingConvention.Cdecl)]
    public extern static float GetObjectZ(int nObj);

    [DllImport(LUADLL, EntryPoint = "GetObjectVX", CallingConvention = CallingConvention.Cdecl)]
    public extern static float GetObjectVX(int nObj);

    [DllImport(LUADLL, EntryPoint = "GetObjectVY", CallingConvention = CallingConvention.Cdecl)]
    public extern static float GetObjectVY(int nObj);

    [DllImport(LUADLL, EntryPoint = "GetObjectVZ", CallingConvention = CallingConvention.Cdecl)]
    public extern static float GetObjectVZ(int nObj);

    [DllImport(LUADLL, EntryPoint = "SetObjectXYZ", CallingConvention = CallingConvention.Cdecl)]
    public extern static void SetObjectXYZ(int nObj, float fX, float fY, float fZ);

    [DllImport(LUADLL, EntryPoint = "GetMin", CallingConvention = CallingConvention.Cdecl)]
    public extern static int GetMin();

    [DllImport(LUADLL, EntryPoint = "GetSec", CallingConvention = CallingConvention.Cdecl)]
    public extern static int GetSec();

    [DllImport(LUADLL, EntryPoint = "GetAIVersion", CallingConvention = CallingConvention.Cdecl)]
    public extern static int GetAIVersion();
}
