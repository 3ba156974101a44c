// Stand-in for the Growthy analytics SDK's native glue (the SWIG entry points Growthy.cs calls): plain C# keeping the SDK's state; events are held until flushed and sent nowhere.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Growthy
{
	public class GrowthyPluginPINVOKE
	{
		// A string handed to the glue: the handle's wrapper is this object, which holds the text.
		public class SWIGStringMarshal : IDisposable
		{
			public readonly HandleRef swigCPtr;
			public readonly string text;

			public SWIGStringMarshal(string str)
			{
				text = str;
				swigCPtr = new HandleRef(this, IntPtr.Zero);
			}

			public void Dispose()
			{
			}
		}

		// An error the glue raised during a call, thrown by the caller once the call returns.
		public class SWIGPendingException
		{
			[ThreadStatic]
			static Exception _pending;

			public static bool Pending
			{
				get { return _pending != null; }
			}

			/// <summary>
			/// This overwrites any exception still pending. SWIG's generated Set instead throws
			/// when an earlier exception was never retrieved.
			/// </summary>
			public static void Set(Exception e)
			{
				_pending = e;
			}

			public static Exception Retrieve()
			{
				Exception e = _pending;
				_pending = null;
				return e;
			}
		}

		static string _strAppId;
		static string _strConfigKey;
		static int _iPhase;
		static bool _bInitialized;
		static bool _bStarted;
		static bool _bOfflineMode;
		static int _iUserState;
		static string _strEndPoint = string.Empty;
		static string _strUserId;
		static int _iLoginType;
		static string _strLaunchUri;
		static string _strProfile;
		static readonly List<string> _listCustomEvents = new List<string>();
		static readonly List<string> _listSequentialEvents = new List<string>();
		static readonly List<string> _listPresentSentEvents = new List<string>();
		static readonly List<string> _listPresentReceivedEvents = new List<string>();

		static string Str(HandleRef h)
		{
			SWIGStringMarshal s = h.Wrapper as SWIGStringMarshal;
			return s == null ? null : s.text;
		}

		static void Flush(List<string> listEvents, string strKind)
		{
			if (listEvents.Count > 0)
				Debug.Log("Growthy: " + listEvents.Count + " " + strKind + " events flushed (no server here)");
			listEvents.Clear();
		}

		public static int CSharp_Growthy_Growthy_getUserState()
		{
			return _iUserState;
		}

		public static void CSharp_Growthy_Growthy_setUserState(int userState)
		{
			_iUserState = userState;
		}

		public static void CSharp_Growthy_Growthy_initialize__SWIG_0(HandleRef appId, HandleRef configKey)
		{
			_strAppId = Str(appId);
			_strConfigKey = Str(configKey);
			_bInitialized = true;
		}

		public static void CSharp_Growthy_Growthy_initialize__SWIG_1(HandleRef appId, int phase)
		{
			_strAppId = Str(appId);
			_iPhase = phase;
			_bInitialized = true;
		}

		public static string CSharp_Growthy_Growthy_getEndPoint()
		{
			return _strEndPoint;
		}

		public static void CSharp_Growthy_Growthy_setEndPoint(string endPoint)
		{
			if (endPoint == null)
			{
				SWIGPendingException.Set(new ArgumentNullException("endPoint"));
				return;
			}
			_strEndPoint = endPoint;
		}

		public static bool CSharp_Growthy_Growthy_isInitialized()
		{
			return _bInitialized;
		}

		public static bool CSharp_Growthy_Growthy_getOfflineMode()
		{
			return _bOfflineMode;
		}

		public static void CSharp_Growthy_Growthy_setOfflineMode(bool isOffline)
		{
			_bOfflineMode = isOffline;
		}

		public static void CSharp_Growthy_Growthy_setLoginUser(HandleRef userId, int loginType)
		{
			_strUserId = Str(userId);
			_iLoginType = loginType;
		}

		public static void CSharp_Growthy_Growthy_start()
		{
			if (_bInitialized)
				_bStarted = true;
		}

		public static void CSharp_Growthy_Growthy_stop()
		{
			_bStarted = false;
		}

		public static bool CSharp_Growthy_Growthy_isStarted()
		{
			return _bStarted;
		}

		public static void CSharp_Growthy_Growthy_saveLaunchUri(HandleRef launchUrl)
		{
			_strLaunchUri = Str(launchUrl);
		}

		public static void CSharp_Growthy_Growthy_sendProfile(HandleRef profileJson, bool isUpdate)
		{
			_strProfile = Str(profileJson);
		}

		public static void CSharp_Growthy_Growthy_trackCustomEvent(HandleRef eventJson, HandleRef eventName)
		{
			_listCustomEvents.Add(Str(eventName) + " " + Str(eventJson));
		}

		public static void CSharp_Growthy_Growthy_flushCustomEvents()
		{
			Flush(_listCustomEvents, "custom");
		}

		public static void CSharp_Growthy_Growthy_trackSequentialEvent__SWIG_0(HandleRef seqValue, HandleRef seqName, HandleRef extra)
		{
			StringStringMap map = extra.Wrapper as StringStringMap;
			if (map == null)
			{
				SWIGPendingException.Set(new ArgumentNullException("extra"));
				return;
			}
			_listSequentialEvents.Add(Str(seqName) + " " + Str(seqValue) + " " + map);
		}

		public static void CSharp_Growthy_Growthy_trackSequentialEvent__SWIG_1(HandleRef seqValue, HandleRef seqName)
		{
			_listSequentialEvents.Add(Str(seqName) + " " + Str(seqValue));
		}

		public static void CSharp_Growthy_Growthy_flushSequentialEvents()
		{
			Flush(_listSequentialEvents, "sequential");
		}

		public static void CSharp_Growthy_Growthy_trackPresentSentEvent(HandleRef content, HandleRef mid, HandleRef tags)
		{
			_listPresentSentEvents.Add(Str(content) + " " + Str(mid) + " " + Str(tags));
		}

		public static void CSharp_Growthy_Growthy_flushPresentSentEvents()
		{
			Flush(_listPresentSentEvents, "present-sent");
		}

		public static void CSharp_Growthy_Growthy_trackPresentReceivedEventFromUser(HandleRef content, HandleRef mid, HandleRef tags)
		{
			_listPresentReceivedEvents.Add(Str(content) + " " + Str(mid) + " " + Str(tags));
		}

		public static void CSharp_Growthy_Growthy_trackPresentReceivedEventFromAdmin(HandleRef content, HandleRef tags)
		{
			_listPresentReceivedEvents.Add(Str(content) + " " + Str(tags));
		}

		public static void CSharp_Growthy_Growthy_flushPresentReceivedEvents()
		{
			Flush(_listPresentReceivedEvents, "present-received");
		}

		public static void CSharp_Growthy_Growthy_flushAllEvents()
		{
			CSharp_Growthy_Growthy_flushCustomEvents();
			CSharp_Growthy_Growthy_flushSequentialEvents();
			CSharp_Growthy_Growthy_flushPresentSentEvents();
			CSharp_Growthy_Growthy_flushPresentReceivedEvents();
		}

		// No native client object exists here.
		public static IntPtr CSharp_Growthy_Growthy_getGrowthyClientInfo()
		{
			return IntPtr.Zero;
		}
	}
}
