/*
 * Exposes a native analytics plugin through static methods that forward to GrowthyPluginPINVOKE.
 * String arguments mostly pass through SWIGStringMarshal, whose swigCPtr is what native code
 * receives; enum values are cast to int. After setEndPoint and the StringStringMap overload of
 * trackSequentialEvent, the wrapper checks SWIGPendingException and rethrows any error recorded
 * during the native call. An instance only holds a HandleRef to a native object and a flag saying
 * whether it owns that object; getCPtr and Dispose work on that handle.
 */
namespace Growthy {

using System;
using System.Collections.Generic;

public class Growthy : IDisposable {
  public const string version = "v1.2.1-Android_v1.2.1-iOS_v1.2.2";
  /// <summary>
  /// HandleRef pairs the native pointer with this wrapper, so the wrapper stays alive for the
  /// duration of any native call that receives it.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper is responsible for the native object's memory.
  /// </summary>
  protected bool swigCMemOwn;

  internal Growthy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef getCPtr(Growthy obj) {
    // A null wrapper is passed to native code as a zero pointer.
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public virtual void Dispose() {
    // Dispose is locked on the instance, so concurrent calls cannot both inspect and reset the
    // handle.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // When the wrapper owns the object, the flag is cleared and MethodAccessException is
        // thrown before the handle is reset or finalization is suppressed. A second Dispose then
        // finds the flag false and clears the handle.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          throw new MethodAccessException("C++ destructor does not have public access");
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The dictionary is copied key by key into a native-backed StringStringMap and then passed to
  /// the StringStringMap overload. A null extraDict throws from the foreach, and an empty one
  /// yields an empty map.
  /// </summary>
  public static void trackSequentialEvent(string seqValue, string seqName, Dictionary<string, string> extraDict) {
    StringStringMap extra = new StringStringMap();
    foreach (KeyValuePair<string, string> pair in extraDict) {
      extra[pair.Key] = pair.Value;
    }
    trackSequentialEvent(seqValue, seqName, extra);
  }
    /// <summary>
    /// The selected phase is sent to native code as its int value, for example GrowthySDKPhaseReal
    /// as 2.
    /// </summary>
    public enum GrowthySDKPhase {
    GrowthySDKPhaseSandbox = 0,
    GrowthySDKPhaseAlpha = 1,
    GrowthySDKPhaseReal = 2
  }

  /// <summary>
  /// setLoginUser takes a plain int, so callers cast these values, for example UserLoginTypeGuest
  /// as 1.
  /// </summary>
  public enum UserLoginType {
    UserLoginTypeLine = 0,
    UserLoginTypeGuest = 1,
    UserLoginTypeOther = 2,
    UserLoginTypeBeforeLogin = 3,
    UserLoginTypeFacebook = 4,
    UserLoginTypeNaver = 5,
    UserLoginTypeGameCenter = 6,
    UserLoginTypeGoogle = 7
  }

  public static int getUserState() {
    int ret = GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_getUserState();
    return ret;
  }

  public static void setUserState(int userState) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_setUserState(userState);
  }

  public static void initialize(string appId, string configKey) {
    // Each string gets its own SWIGStringMarshal, and only its swigCPtr crosses to native code.
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_initialize__SWIG_0(new GrowthyPluginPINVOKE.SWIGStringMarshal(appId).swigCPtr, new GrowthyPluginPINVOKE.SWIGStringMarshal(configKey).swigCPtr);
  }

  public static void initialize(string appId, Growthy.GrowthySDKPhase phase) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_initialize__SWIG_1(new GrowthyPluginPINVOKE.SWIGStringMarshal(appId).swigCPtr, (int)phase);
  }

  public static string getEndPoint() {
    string ret = GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_getEndPoint();
    return ret;
  }

  public static void setEndPoint(string arg0) {
    // Unlike the other setters, the string is passed directly rather than through
    // SWIGStringMarshal.
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_setEndPoint(arg0);
    if (GrowthyPluginPINVOKE.SWIGPendingException.Pending) throw GrowthyPluginPINVOKE.SWIGPendingException.Retrieve();
  }

  public static bool isInitialized() {
    bool ret = GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_isInitialized();
    return ret;
  }

  public static bool getOfflineMode() {
    bool ret = GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_getOfflineMode();
    return ret;
  }

  public static void setOfflineMode(bool isOffline) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_setOfflineMode(isOffline);
  }

  public static void setLoginUser(string userId, int loginType) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_setLoginUser(new GrowthyPluginPINVOKE.SWIGStringMarshal(userId).swigCPtr, loginType);
  }

  public static void start() {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_start();
  }

  public static void stop() {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_stop();
  }

  public static bool isStarted() {
    bool ret = GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_isStarted();
    return ret;
  }

  public static void saveLaunchUri(string launchUrl) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_saveLaunchUri(new GrowthyPluginPINVOKE.SWIGStringMarshal(launchUrl).swigCPtr);
  }

  public static void sendProfile(string profileJson, bool isUpdate) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_sendProfile(new GrowthyPluginPINVOKE.SWIGStringMarshal(profileJson).swigCPtr, isUpdate);
  }

  public static void trackCustomEvent(string eventJson, string eventName) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_trackCustomEvent(new GrowthyPluginPINVOKE.SWIGStringMarshal(eventJson).swigCPtr, new GrowthyPluginPINVOKE.SWIGStringMarshal(eventName).swigCPtr);
  }

  public static void flushCustomEvents() {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_flushCustomEvents();
  }

  public static void trackSequentialEvent(string seqValue, string seqName, StringStringMap extra) {
    // A null map reaches native code as a zero pointer, through StringStringMap.getCPtr.
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_trackSequentialEvent__SWIG_0(new GrowthyPluginPINVOKE.SWIGStringMarshal(seqValue).swigCPtr, new GrowthyPluginPINVOKE.SWIGStringMarshal(seqName).swigCPtr, StringStringMap.getCPtr(extra));
    if (GrowthyPluginPINVOKE.SWIGPendingException.Pending) throw GrowthyPluginPINVOKE.SWIGPendingException.Retrieve();
  }

  public static void trackSequentialEvent(string seqValue, string seqName) {
    // This overload sends no extra map and skips the pending-exception check.
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_trackSequentialEvent__SWIG_1(new GrowthyPluginPINVOKE.SWIGStringMarshal(seqValue).swigCPtr, new GrowthyPluginPINVOKE.SWIGStringMarshal(seqName).swigCPtr);
  }

  public static void flushSequentialEvents() {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_flushSequentialEvents();
  }

  public static void trackPresentSentEvent(string content, string mid, string tags) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_trackPresentSentEvent(new GrowthyPluginPINVOKE.SWIGStringMarshal(content).swigCPtr, new GrowthyPluginPINVOKE.SWIGStringMarshal(mid).swigCPtr, new GrowthyPluginPINVOKE.SWIGStringMarshal(tags).swigCPtr);
  }

  public static void flushPresentSentEvents() {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_flushPresentSentEvents();
  }

  public static void trackPresentReceivedEventFromUser(string content, string mid, string tags) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_trackPresentReceivedEventFromUser(new GrowthyPluginPINVOKE.SWIGStringMarshal(content).swigCPtr, new GrowthyPluginPINVOKE.SWIGStringMarshal(mid).swigCPtr, new GrowthyPluginPINVOKE.SWIGStringMarshal(tags).swigCPtr);
  }

  public static void trackPresentReceivedEventFromAdmin(string content, string tags) {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_trackPresentReceivedEventFromAdmin(new GrowthyPluginPINVOKE.SWIGStringMarshal(content).swigCPtr, new GrowthyPluginPINVOKE.SWIGStringMarshal(tags).swigCPtr);
  }

  public static void flushPresentReceivedEvents() {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_flushPresentReceivedEvents();
  }

  public static void flushAllEvents() {
    GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_flushAllEvents();
  }

  public static GrowthyInfo getGrowthyClientInfo() {
    // The returned wrapper is built with ownership set to true, so it counts as owning the native
    // object it points to.
    GrowthyInfo ret = new GrowthyInfo(GrowthyPluginPINVOKE.CSharp_Growthy_Growthy_getGrowthyClientInfo(), true);
    return ret;
  }

}

}
