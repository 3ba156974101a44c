/*
 * Gives game code static access to the native match engine by forwarding to FcmAi, plus a
 * notification relay and a few position helpers. Each Begin method stores the caller's handler in
 * the shared _delegateNoti and gives native code the fixed AiNoti delegate, which passes every
 * argument on to the handler stored last. Starting another match therefore replaces the handler
 * for all later notifications. GetBall and GetVector build Unity Vector3 values from object
 * indices.
 */
using UnityEngine;

public class FcmCallback
{
    private static AiCSNoti _delegateNoti = null;
    /// <summary>
    /// The delegate handed to native code lives in a static readonly field, so it stays reachable
    /// for as long as the class is loaded and is not collected after the Begin call returns.
    /// </summary>
    private static readonly AiCSNoti _aiNoti = AiNoti;

    public static void BeginRandomMatch(AiCSNoti delegateNoti)
    {
        _delegateNoti = delegateNoti;
        // The int result of the native call is discarded here and in BeginMatch.
        FcmAi.BeginRandomMatch(_aiNoti);
    }

    public static void BeginMatch(AiCSNoti delegateNoti, int nLenMatchInfo,byte[] pbyMatchInfoData)
    {
        _delegateNoti = delegateNoti;
        FcmAi.BeginMatch(_aiNoti,nLenMatchInfo,pbyMatchInfoData);
    }

    static void AiNoti(float fTime, int iPlayMode, int iNotiType, int iUserId1, int iUserId2, int iVal1, int iVal2,
                       float fVal1, float fVal2, float fVal3, int iVal3,int iVal4, int iCheckTime, int iVal5, int iVal6, int iVal7, int iVal8,
                       int iVal9, int iVal10, int iVal11, int iVal12, int iVal13, int iVal14, int iVal15, int iVal16, int iVal17, int iVal18)
    {
        // If this runs while _delegateNoti is still null, the call throws NullReferenceException.
        _delegateNoti(fTime, iPlayMode, iNotiType, iUserId1, iUserId2, iVal1, iVal2,fVal1, fVal2, fVal3, iVal3,iVal4, iCheckTime, iVal5, iVal6, iVal7, iVal8
                                                                   ,iVal9, iVal10, iVal11, iVal12, iVal13, iVal14, iVal15, iVal16, iVal17, iVal18);
    }

    public static int MatchingOfOrg(float fTime)
    {
        return FcmAi.MatchingOfOrg(fTime);
    }

    public static void EndMatch()
    {
        FcmAi.EndMatch();
    }

    public static float GetObjectX(int nObj)
    {
        return FcmAi.GetObjectX(nObj);
    }

    public static float GetObjectY(int nObj)
    {
        return FcmAi.GetObjectY(nObj);
    }

    /// <summary>
    /// iReserve is ignored; only nObj reaches native code.
    /// </summary>
    public static float GetObjectZ(int iReserve, int nObj)
    {
        return FcmAi.GetObjectZ(nObj);
    }

    public static float GetObjectVX(int nObj)
    {
        return FcmAi.GetObjectVX(nObj);
    }

    public static float GetObjectVY(int nObj)
    {
        return FcmAi.GetObjectVY(nObj);
    }

    public static float GetObjectVZ(int nObj)
    {
        return FcmAi.GetObjectVZ(nObj);
    }

    /// <summary>
    /// iReserve is ignored, and object 0 is read with its Z value unchanged.
    /// </summary>
    public static Vector3 GetBall(int iReserve)
    {
        float figure1 = FcmAi.GetObjectX(0);
        float figure2 = FcmAi.GetObjectY(0);
        float figure3 = FcmAi.GetObjectZ(0);

        return new Vector3(figure1, figure2, figure3);
    }

    public static Vector3 GetVector(int iReserve, int iTeam, int iIdx)
    {
        // With iTeam 1 the index is used as given, so iIdx 5 reads object 5; any other team
        // subtracts 18, so iIdx 20 reads object 2, and iIdx below 18 gives a negative index.
        int nIdx = 0;
        if (iTeam == 1)
        {
            nIdx = iIdx;
        }
        else
        {
            nIdx = iIdx - 18;
        }

        float figure1 = FcmAi.GetObjectX(nIdx);
        float figure2 = FcmAi.GetObjectY(nIdx);
        float figure3 = FcmAi.GetObjectZ(nIdx);

        return new Vector3(figure1, figure2, figure3);
    }

    public static void SetObjectXYZ(int nObj, float fX, float fY, float fZ)
    {
        // Z is negated before reaching native code, while the getters return Z with its native
        // sign.
        FcmAi.SetObjectXYZ(nObj, fX, fY, -fZ);
    }

    public static int GetMin()
    {
        return FcmAi.GetMin();
    }

    public static int GetSec()
    {
        return FcmAi.GetSec();
    }

    public static int GetAIVersion()
    {
        return FcmAi.GetAIVersion();
    }
}
