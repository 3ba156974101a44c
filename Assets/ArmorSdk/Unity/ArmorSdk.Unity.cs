using UnityEngine;

namespace ArmorSdk.Unity
{
  /// <summary>
  /// Static facade over the Java SDK; one hidden, persistent GameObject hosts the pause, focus and
  /// callback messages.
  /// </summary>
  public class Api : MonoBehaviour
  {
    private static Api Instance_ = null;
    /// <summary>
    /// Volatile because the callback is set from the game thread and may be read when a native
    /// message arrives.
    /// </summary>
    private static volatile AirCallBackInternal Callback_;

    #region CallBack Enum
    public enum EAirCallbackType
    {
      /** No callback */
      AIR_CALLBACK_NONE = 0,
      /** System API */
      AIR_CALLBACK_FAILED_CALLING = 1,
      /** File changed */
      AIR_CALLBACK_MODIFIED_FILE = 2,
      /** Variable changed */
      AIR_CALLBACK_MODIFIED_VARIABLE = 3,
      /** Device is rooted */
      AIR_CALLBACK_DETECTED_ROOTING = 4,
      /** Suspicious tool is detected */
      AIR_CALLBACK_DETECTED_SUSPICIOUS_TOOL = 5,
      /** Application is repackaged */
      AIR_CALLBACK_REPACKAGED_SUSPICIOUS_APP = 6,
      /** Emulator is detected */
      AIR_CALLBACK_DETECTED_EMULATOR = 7,
      /** Debugging */
      AIR_CALLBACK_DETECTED_DEBUGGER = 8,
      AIR_CALLBACK_RESERVED_01 = 501,
      AIR_CALLBACK_DONE = -1
    }
    #endregion

    #region CallBack Interface
    public interface IAirCallbackListener
    {
      void OnCallback(EAirCallbackType type, string msg);
    }
    #endregion

    public enum EAirPhase
    {
      AIR_PHASE_RELEASE = 0,
      AIR_PHASE_DEBUG = 1
    }

#region Static APIs
    public static int AirInitialize(IAirCallbackListener callback, int reserved)
    {
      // Only the first listener is kept; later calls return 0 and do not initialize again.
      if (Callback_ != null) {
        return 0;
      }

      Callback_ = new AirCallBackInternal(callback);
      return GetInstance().AirIntializeImp(reserved);
    }

    public static int AirSetUserId(string id)
    {
      return GetInstance().AirSetUserIdImp(id);
    }

    public static string AirSdkVersion()
    {
      return GetInstance().AirSdkVersionImp();
    }

    public static int AirSetPhase(EAirPhase phase)
    {
      return GetInstance().AirSetPhaseImp(phase);
    }

    public static int AirCheck(int id, int reserved)
    {
      return GetInstance().AirCheckImp(id, reserved);
    }

    public static Api GetInstance()
    {
      if (Instance_ == null) {
        GameObject gameObj = new GameObject();
        Instance_ = gameObj.AddComponent(typeof(Api)) as Api;
        Instance_.name = "ArmorApi";
        // Keeps the host object across scene loads so pause, focus and callbacks still reach it.
        DontDestroyOnLoad(Instance_);
      }
      return Instance_;
    }
    #endregion

    // AIR Functions Wrapper
    public void CallbackProxy(string Msg)
    {
      if (Callback_ != null) {
        Callback_.OnCallback(Msg);
      }
    }

    /// <summary>
    /// Pausing and resuming report background and foreground to the SDK; focus changes are reported
    /// separately as inactive and active.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
      if (pause) {
        AndroidJavaClass ajc = new AndroidJavaClass("com.linecorp.air.sdk.Api");
        ajc.CallStatic<int>("AirBackground");
      } else {
        AndroidJavaClass ajc = new AndroidJavaClass("com.linecorp.air.sdk.Api");
        ajc.CallStatic<int>("AirForeground");
      }
    }

    public void OnApplicationFocus(bool focus)
    {
      if (focus) {
        AndroidJavaClass ajc = new AndroidJavaClass("com.linecorp.air.sdk.Api");
        ajc.CallStatic<int>("AirActive");
      } else {
        AndroidJavaClass ajc = new AndroidJavaClass("com.linecorp.air.sdk.Api");
        ajc.CallStatic<int>("AirInactive");
      }
    }

    #region Internal Implementions

    private class AirCallBackInternal 
    {
      IAirCallbackListener delegator_;

      public AirCallBackInternal(IAirCallbackListener delegator) 
      {
        delegator_ = delegator;
      }


      public void OnCallback(string msg)
      {
        // Only the first two fields are used, so for "4:a:b" the info is "a" and "b" is lost.
        string[] splitted = msg.Split(new char[]{':'});
        string info = string.Empty;

        if (splitted.Length > 0) {  
          EAirCallbackType eventType;

          try {
            // A non-numeric type drops the message; a number with no enum name is still cast and
            // passed on.
            eventType = (EAirCallbackType)int.Parse(splitted[0]);
          } catch (System.FormatException) {
            return;
          }

          if (splitted.Length > 1){
            info = splitted[1];
          }

          delegator_.OnCallback(eventType, info);
        }
      }
    }

    public int AirIntializeImp(int reserved)
    {
      int retCode = 0;
      // Attaches the calling thread to the JVM before any Java call, as every wrapper here does.
      AndroidJNI.AttachCurrentThread();
      AndroidJavaClass ajc = new AndroidJavaClass("com.linecorp.air.sdk.UnityApi");

      retCode = ajc.CallStatic<int>("InitializeFromUnity", reserved);

      return retCode;
    }

    public int AirSetUserIdImp(string id)
    {
      AndroidJNI.AttachCurrentThread();
      AndroidJavaClass ajc = new AndroidJavaClass("com.linecorp.air.sdk.Api");
      return ajc.CallStatic<int>("AirSetUserId", id);
    }

    public string AirSdkVersionImp()
    {
      AndroidJNI.AttachCurrentThread();
      AndroidJavaClass ajc = new AndroidJavaClass("com.linecorp.air.sdk.Api");
      return ajc.CallStatic<string>("AirSdkVersion");
    }

    public int AirSetPhaseImp(EAirPhase phase)
    {
      AndroidJNI.AttachCurrentThread();
      AndroidJavaClass ajc = new AndroidJavaClass("com.linecorp.air.sdk.UnityApi");
      // Maps the enum to the SDK's integer phase, 1 for debug and 0 for anything else.
      return ajc.CallStatic<int>("AirSetPhase", (int)(phase == EAirPhase.AIR_PHASE_DEBUG ? 1 : 0));
    }

    public int AirCheckImp(int id, int reserved)
    {
      AndroidJNI.AttachCurrentThread();
      AndroidJavaClass ajc = new AndroidJavaClass("com.linecorp.air.sdk.Api");
      return ajc.CallStatic<int>("AirCheck", id, reserved);
    }
    #endregion
  }
}
