/*
 * Bridges game code to two Android Java plugins through Unity's JNI helpers. T3LinePlugin keeps
 * one static AndroidJavaClass handle and forwards each call to a static Java method named by a
 * string literal, passing the arguments positionally. The methods that return data pass back the
 * string or bool the Java side returns. T3Tools works the same way through one static
 * AndroidJavaObject instance, and it reads free disk space from android.os.StatFs directly. Every
 * forwarding method creates its handle on first use, so no call order is needed; a Java method
 * whose name or signature doesn't match fails only at runtime.
 */
using System.Security.Cryptography;
using LuaInterface;

using UnityEngine;


/// <summary>
/// All members are static, and instances hold no state.
/// </summary>
public class T3LinePlugin
{
	// 安卓平台，获取Java端类实例对象
	private static AndroidJavaClass _plugin;
	
	public static string 	_strProducts = string.Empty;
	public T3LinePlugin()
	{
	}
	
	/// <summary>
	/// Forwards the seven setup values unchanged to _Line_Init. The ints and bools cross to Java as
	/// primitive int and boolean, so the Java parameter list must match this order and these types.
	/// </summary>
	public static void	Init(string strClassName, string appId, string configKey, string gcmProjectNumber, int connectionTimeout, bool bWellcomeView, bool bLine)
	{
		// This lazy creation is repeated in every forwarding method so that any of them can be the
		// first call. After that, the handle is cached in the static field and reused by later
		// calls.
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_Init", strClassName, appId, configKey, gcmProjectNumber, connectionTimeout, bWellcomeView, bLine);
	}
	
	public static void	Login()
	{
		Debug.Log ("&&&&&&   T3LinePlugin.Login");
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_Login");
	}

	public static void	LoginWithoutView(bool bLine)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_LoginWithoutView");
	}
	
	/// <summary>
	/// Only writes a debug log line; it makes no Java call and does not touch the plugin handle.
	/// </summary>
	public static void LeadLogin()
	{
		Debug.Log ("&&&&&&   T3LinePlugin.LeadLogin");
	}
	
	public static void	Logout(bool bLine)
	{
		Debug.Log ("&&&&&&   T3LinePlugin.Logout");
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_Logout", bLine);
	}
	
	public static void	GetMyProfile()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_GetMyProfile");
	}

	/// <summary>
	/// The start and end values go to Java unchanged, with no range or ordering check here.
	/// </summary>
	public static void	GetMyFriends(int iStart, int iEnd)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_GetMyFriends", iStart, iEnd);
	}
	
	public static void	GetMyGameFriends(int iStart, int iEnd)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_GetMyGameFriends", iStart, iEnd);
	}
	
	/// <summary>
	/// The five strings reach _Line_SendMessage in parameter order, so swapping two C# arguments
	/// swaps them on the Java side without any error.
	/// </summary>
	public static void	SendMessage(string strToChannelID, string strEventType, string strTemplateId, string strFriendID, string strMsgs)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_SendMessage", strToChannelID, strEventType, strTemplateId, strFriendID, strMsgs);
	}
	
	public static void	ShowNotice()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_ShowNotice");
	}
	
	public static void	GetNotice()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_GetNotice");
	}
	
	public static void	ShowBoard(string category)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_ShowBoard", category);
	}
	
	public static void ShowBoardWithTermId(string category, string termid, string title)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_ShowBoardWithTermId", category, termid, title);
	}
	
	/// <summary>
	/// The Java method receives seven values in the order txid, productID, price, orderID, cpId,
	/// bDebug, currency, which is not the C# parameter order; edit both sides together. The price
	/// travels as a string.
	/// </summary>
	public static void	InAppPurchase(string txid, string productID, string price, string orderID, string cpId, string currency, string location, bool bDebug)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_InAppPurchase", txid, productID, price, orderID, cpId, bDebug, currency);
	}
	
	public static void	RequestProducts(string strProducts)
	{
	}
	
	/// <summary>
	/// Returns whatever string _Line_Location yields. The value-returning wrappers below follow the
	/// same pattern with CallStatic&lt;T&gt;, where T must match the Java return type.
	/// </summary>
	public static string	GetLocation()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		return (_plugin.CallStatic<string>("_Line_Location"));
	}
	
	public static string	GetLan()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		return (_plugin.CallStatic<string>("_Line_GetLan"));
	}

	public static void	SetLanguage(string strLanguage)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_SetLanguage", strLanguage);
	}
	
	/// <summary>
	/// Unlike the others, this Java method name has no _Line_ prefix. The bool comes from a Java
	/// boolean return.
	/// </summary>
	public static bool	IsProcessLogin()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		return (_plugin.CallStatic<bool>("_IsProcessLogin"));
	}
	
	public static string	GetNameActivity()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		return (_plugin.CallStatic<string>("_Line_GetNameActivity"));
	}
	
	public static string	GetPhase()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		return (_plugin.CallStatic<string>("_Line_Phase"));
	}

	public static void	Popup(string strTitle, string strMessage, string strButton1)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_Popup", strTitle, strMessage, strButton1);
	}
	
	public static void	PushRegister()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_RegisterPush");
	}

	public static void	PushUnRegister()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_UnRegisterPush");
	}

	/// <summary>
	/// Maps to the Java method _Line_GetPushDeviceID, whose name differs from this wrapper's.
	/// </summary>
	public static string	GetDeviceID()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		return (_plugin.CallStatic<string>("_Line_GetPushDeviceID"));
	}
	
	public static void LineAggregateRequest()
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		_plugin.CallStatic("_Line_AggregateRequest");
	}
	
	
	public static string LineGetCurrency(string strproductid)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		return (_plugin.CallStatic<string>("_Line_GetCurrency", strproductid));
	}
	
	
	/// <summary>
	/// productID and priceflag go to _Line_Priceinfo as a String and a boolean, and the returned
	/// string is passed through unchanged.
	/// </summary>
	public static string LineGetPrice(string productID, bool priceflag)
	{
		if (_plugin == null) {
			_plugin = new AndroidJavaClass("com.linecorp.LGFCMM.AndroidPlugin");
		}
		
		return (_plugin.CallStatic<string>("_Line_Priceinfo", productID, priceflag));
	}
	
	public static void IosUnityLog(string pszLogMessage)
	{
	}
}














/// <summary>
/// Unlike T3LinePlugin, this class holds a Java object instance, so its calls use Call on instance
/// methods rather than CallStatic.
/// </summary>
public class T3Tools 
{
	/// <summary>
	/// These are the integer codes returned by the Java GetAudioStatus; the cast in GetAudioStatus
	/// relies on these exact values.
	/// </summary>
	public enum MODE_SOUND : int
	{
		SILENT = 0,
		VIBRATE = 1,
		NORMAL = 2
	}
	
	// 安卓平台，获取Java端类实例对象
	private static AndroidJavaObject _plugin;

	public T3Tools()
	{
	}

	/// <summary>
	/// Creates the Java object with its no-argument constructor on first use, then passes the game
	/// object name to its Init method.
	/// </summary>
	public static void Init(string strGameObject)
	{
		if(_plugin == null)
		{
			_plugin = new AndroidJavaObject("com.jalritix.T3Tools");
		}
		
		_plugin.Call("Init", strGameObject);
	}

	/// <summary>
	/// Gets the free disk space.
	/// </summary>
	/// <returns>
	/// The free disk space in bytes.
	/// </returns>
	public static long getFreeDiskspace( string strDir ) 
	{
		// Builds a fresh StatFs for the given directory on each call and does not use the cached
		// plugin object.
		AndroidJavaObject stat = new AndroidJavaObject ("android.os.StatFs", strDir );
		int blockSize = stat.Call<int>( "getBlockSize" );
		int availableBlocks = stat.Call<int>( "getAvailableBlocks" );
		// Widening to long before multiplying keeps the product exact. For example, 1,000,000 free
		// blocks of 4096 bytes give 4,096,000,000, which is above int's limit of 2,147,483,647.
		return (long)availableBlocks * blockSize;
	}

	/// <summary>
	/// Opens the URL.
	/// </summary>
	/// <returns>
	/// Always 0.
	/// </returns>
	/// <param name='strURL'>
	/// The URL to open.
	/// </param>
	public static int goToURL(string strURL)
	{

		if(_plugin == null)
		{
			_plugin = new AndroidJavaObject("com.jalritix.T3Tools");
		}
		
		_plugin.Call("goToUrl", strURL);
		
		// The return value is constant and carries no success information.
		return 0;
	}

	#region Wrapper of GetFreeMemory
	
	/// <summary>
	/// Gets the free memory.
	/// </summary>
	/// <returns>
	/// The free memory.
	/// </returns>
	public static long GetFreeMemory()
	{
		if(_plugin == null)
		{
			_plugin = new AndroidJavaObject("com.jalritix.T3Tools");
		}
		
		// Call<long> requires the Java method to return a long; the value is passed back without
		// unit conversion.
		return _plugin.Call<long>("GetFreeMemory");
	}
	
	#endregion Wrapper of GetFreeMemory

	/// <summary>
	/// Uses the same Java method name as T3LinePlugin.GetNameActivity, but invokes it on this
	/// object instance.
	/// </summary>
	public static string GetNameActivity()
	{
		if(_plugin == null)
		{
			_plugin = new AndroidJavaObject("com.jalritix.T3Tools");
		}
		
		return _plugin.Call<string>("GetNameActivity");
	}

	/// <summary>
	/// Gets the audio status.
	/// 		MODE_SILENT		= 0
	/// 		MODE_VIBRATE	= 1
	/// 		MODE_NORMAL		= 2
	/// </summary>
	/// <returns>
	/// The audio status.
	/// </returns>
	public static MODE_SOUND GetAudioStatus()
	{
		if(_plugin == null)
		{
			_plugin = new AndroidJavaObject("com.jalritix.T3Tools");
		}
		
		// The enum cast does not validate, so a Java result of 5 becomes an unnamed MODE_SOUND
		// value rather than an error.
		return ((MODE_SOUND)_plugin.Call<int>("GetAudioStatus"));
	}
	
	public static void DisplayReviewController()
	{

	}
}
