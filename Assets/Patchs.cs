/*
 * Downloads and installs game patches at startup. Start runs Init, which creates the png and txt
 * folders under persistentDataPath, reads the saved file version and opens a "patch" socket. Once
 * connected, the component asks for a patch summary. OnReceive then shows a new-version popup,
 * quits, finishes at once, or asks for the file list and queues each file with Patch.PatchManager.
 * Update polls that manager, which reports progress through PatchProcess and saves files through
 * the two save callbacks; SavedFiles counts finished patches, stores the last version in the ini
 * and fires the completion delegate when all are done. Until then a lost connection is retried
 * after five seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class Patchs : MonoBehaviour
{
	public delegate void DelegatePatchComplete();
  	
  	/// <summary>
  	/// Full bar width passed to SetPatch and SetGauge as iWidth; the drawn width is this times the
  	/// progress, e.g. 1080 × 0.5 = 540.
  	/// </summary>
  	private const int BAR_LENGTH = 1080;
	/// <summary>
	/// Set to the running instance in Start; nothing here clears it.
	/// </summary>
	public 	static Patchs _this;
	
		/// <summary>
		/// Static, so every Patchs instance shares it; Connect replaces it with a new LoginNet on
		/// each connect and reconnect.
		/// </summary>
		public static LoginNet _patchNet;
	/// <summary>
	/// Called without a null check in OnReceive and SavedFiles, so SetDelegate must run before the
	/// server's answer arrives.
	/// </summary>
	private Patchs.DelegatePatchComplete _delegatePatchComplete;
	
	/// <summary>
	/// Set only in SavedFiles after the last patch is saved; while it is false, OnDisconnect
	/// schedules a reconnect.
	/// </summary>
	private bool				_bEnd;
	/// <summary>
	/// Read once in Init and sent in both requests. SavedFiles updates only the ini value, so a
	/// reconnect in the same run still sends this older number.
	/// </summary>
	private int					_iSaveFileVersion;
	/// <summary>
	/// Patches finished since the last Connect, which resets it to 0; _iTotal holds the count from
	/// the most recent file list.
	/// </summary>
	private int					_iCurrent;
	private int					_iTotal;
	private Patch.PatchManager 	_patchmanager;
	
	/// <summary>
	/// One record of a type-4 file list, with fields in the order they are read; each length field
	/// is the byte count read just before its string or checksum.
	/// </summary>
	private class PatchInfo
	{
		public int fileurllen;
		public string fileurl;
		public int filenamelen;
		public string filename;
		
		public int filesize;
		public int chksumlen;
		public byte[] chksum;
		
		
		public int option;
		public bool completed;
	};
	/// <summary>
	/// Keyed by file version; when the list repeats a version, the first record is kept.
	/// </summary>
	Dictionary<int, PatchInfo> _dicData;
	
	void OnDestroy()
	{
		// _patchNet is read here without a null check; Connect sets it, and Start reaches Connect
		// through Init.
		if(_patchNet._socket != null)
		{
			_patchNet.Disconnect();
		}
	}
	/// <summary>
	/// Unlike OnDestroy, this also works for a Patchs that never connected.
	/// </summary>
	public void Destroy()
	{
		if(_patchNet != null)
		{
			_patchNet.Disconnect();
		}
	}
	

	void Start()
	{
		_this = this;
		Init();
	}

	void Update()
	{
		// Polls the socket manager and the patch manager every frame, passing this component to
		// PatchManager.Check.
		ClientSocketManager.Check();
		_patchmanager.Check(this);
	}

	public void SetDelegate(Patchs.DelegatePatchComplete delegatePatchComplete)
    {
        Debug2.Log(">>>> Patch SetDelegate >> ");
        _delegatePatchComplete = delegatePatchComplete;

		// Redraws the bar at zero progress with the current counts, e.g. "[0/0]" before any list
		// has arrived.
		SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 0);
    }

	public void Connect()
	{
		string strIP = SharedData.stAuthLine.GAMESERVER_ADDRESS;
		int iPort = SharedData.stAuthLine.GAMESERVER_PORT;
		// With iUseLineCDN at 0, the address comes from the Lua settings LOGIN_IP and LOGIN_PORT
		// instead of the auth line.
		if (SharedData.stAuthLine.iUseLineCDN == 0)
		{
			BaseScene.Toast("CDN Use Obsanor : Fix LINE_USE_CDN = 1", 5f);
			strIP = T3Lua.GetString("LOGIN_IP");
			iPort = T3Lua.GetInt("LOGIN_PORT");
		}
		
		BaseSock.eIPType eType = BaseSock.eIPType.IPv4;
		// Both values are passed by ref, so AMisc.GetHostIP can update the address and its family
		// before connecting.
		AMisc.GetHostIP(ref strIP, ref eType);
		_bEnd = false;
		_iCurrent = 0;
		_patchNet = new LoginNet();
		
		_patchNet._socket = ClientSocketManager.Connect("patch", strIP, iPort, eType,
			new ClientSocket._delegateConnected(OnConnect),
			new ClientSocket._delegateDisconnected(OnDisconnect),
			new ClientSocket._delegateReceive(OnReceive));
	}
	
	/// <summary>
	/// Called only by name, through Invoke in OnDisconnect, so renaming it stops reconnection
	/// without a compile error.
	/// </summary>
	private void Reconnect()
	{
		Connect();	
	}

	private void Init()
	{
		_patchmanager = new Patch.PatchManager();
		_dicData = new Dictionary<int, PatchInfo>();
		
		IniManager.Instance.Install();
		_iSaveFileVersion = IniManager.Instance.GetInt("FileVersion", 0);
		
		string strAppPath = Application.persistentDataPath;
		if(!Patch.PatchManager.IsDirectory(strAppPath + "/png"))
		{
			Patch.PatchManager.CreateDirectory(strAppPath + "/png");
		}
		if(!Patch.PatchManager.IsDirectory(strAppPath + "/txt"))
		{
			Patch.PatchManager.CreateDirectory(strAppPath + "/txt");
		}

		// Connect runs last, so the manager, the dictionary and the saved version already exist
		// when the first callback fires.
		Connect();
	}
	
	public void SetPatch(int iCur, int iTotal, int iWidth, float fProgress)
    {
		SetGauge("Patch/bar", iWidth, fProgress);
		
		// The "done" message 3 appears only when iCur equals iTotal and the fraction is at least
		// 1. For example, (3, 3, 1.0) shows message 3 with "[3/3]", while (2, 3, 1.0) still shows
		// message 2.
		if(iCur == iTotal && fProgress >= 1)
			AMisc.SetTextDynamic("Patch/font", string.Format("{0} [{1}/{2}]", StringData.dicNetworkMsg[3].GetDesc(), iCur, iTotal));
		else
			AMisc.SetTextDynamic("Patch/font", string.Format("{0} [{1}/{2}]", StringData.dicNetworkMsg[2].GetDesc(), iCur, iTotal));
    }
	
	public static GameObject SetGauge(string strObjName, float fWidth, float fProgress)
	{
		// Returns null and changes nothing when the object is missing; a found object must carry
		// an exSprite.
		GameObject gameObj = GameObject.Find(strObjName);
		if(null == gameObj)
		{
			return null;
		}
		
		exSprite spr 		= gameObj.GetComponent<exSprite>();
		spr.width 		= fWidth * fProgress ;
		// The texture's horizontal scale shrinks by the same fraction, so the shorter sprite shows
		// that share of the image instead of squashing all of it; at 0.25 the 1080 bar is 270 wide
		// and shows a quarter of the texture.
		spr.renderer.material.SetTextureScale("_MainTex", new Vector2( fProgress, 1f));
		spr.Commit();
		
		return spr.gameObject;	
	}

	public void RemoveDelegate()
	{
		// Builds delegates to the same three methods of this instance that Connect registered.
		ClientSocketManager.RemoveDelegate("patch",
			new ClientSocket._delegateConnected(OnConnect),
			new ClientSocket._delegateDisconnected(OnDisconnect),
			new ClientSocket._delegateReceive(OnReceive));
	}

	public void OnConnect(ClientSocket cs)
	{
		AMisc.Progress(false, true, -1);
		Debug2.Log( "PatchManager.OnConnect");
		// The summary request goes out on every connect, including each reconnect.
		RequestPatch(cs);
	}
	
	private void RequestPatch(ClientSocket cs)
	{
		int iType = T3Lua.GetInt("PATCH_GAME_TYPE");
		string appver = T3Lua.GetString("APP_VERSION_A");
		string os = GetPlatformNumber();
		
		COut cOut = cs.cOut;
		// Layout: two header bytes, then the game type, the platform as zero-terminated UTF-8, the
		// saved file version and the app version. RequestDetail sends the same fields with 4 in
		// the second byte instead of 5.
		cOut.AddByte(70);
		cOut.AddByte(5);
		cOut.AddInt(iType);
		cOut.AddStringZero(os, "utf-8");
		cOut.AddInt(_iSaveFileVersion);
		cOut.AddStringZero(appver, "utf-8");
		
		bool result = cs.SendForPatch(cOut.ToArray());
		Debug2.Log("RequestPatch PlatForm " + os + ", Version " + appver + "  FileVer " + _iSaveFileVersion + "result : " + result);
	}
	
	private void RequestDetail(ClientSocket cs)
	{
		int iType = T3Lua.GetInt("PATCH_GAME_TYPE");
		string appver = T3Lua.GetString("APP_VERSION_A");
		string os =	GetPlatformNumber();
		
		COut cOut = cs.cOut;
		cOut.AddByte(70);
		cOut.AddByte(4);
		cOut.AddInt(iType);
		cOut.AddStringZero(os, "utf-8");
		cOut.AddInt(_iSaveFileVersion);
		cOut.AddStringZero(appver, "utf-8");
		
		cs.SendForPatch(cOut.ToArray());
	}
	
	private string GetPlatformNumber()
	{
		// Always the same fixed string, whatever the device.
		string strOS = "113";
		
		return strOS;
	}

	public void OnDisconnect(ClientSocket cs)
	{
		BaseScene.Toast("PatchManager.OnDisconnect", 3f);
		Debug2.Log( "PatchManager.OnDisconnect");
		// Cleared so OnDestroy skips Disconnect for a socket that is already gone.
		_patchNet._socket = null;
		if(!_bEnd)
		{
			AMisc.Progress(true, true, -1);
			// Invoke finds the method by its name string and runs Reconnect, and so Connect, five
			// seconds later.
			Invoke("Reconnect", 5f);
		}
	}
	
	int ParseInt(string strVal)
	{
		// Turns "major.minor.patch" into one integer, e.g. "1.2.15" gives 1×1000000 + 2×1000 + 15
		// = 1002015. Any other number of parts gives 1000000, the same as "1.0.0", and a
		// non-numeric part makes int.Parse throw. The comparison in OnReceive follows part order
		// only while the last two parts stay below 1000.
		int iVal = 0;
		string[] aa = strVal.Split(new char[]{'.'});
		if (aa.Length == 3)
		{
			iVal = int.Parse(aa[0]) * 1000000;
			iVal += int.Parse(aa[1]) * 1000;
			iVal += int.Parse(aa[2]);
			
			return iVal;
		}
		else
			return 1000000;
	}

	public void OnReceive(ClientSocket cs, byte[] abyData)
	{
		Debug2.Log("Patchs.OnReceive");
		CIn cIn = cs.cIn;
		cIn.SetBuffer(abyData);
		// Every read advances cIn, so these reads must keep their order: a leading short and byte
		// are skipped, then come the source, message type and result bytes.
		cIn.ReadShort();
		cIn.ReadByte();
		
		int iSource = (int)cIn.ReadByte();
		int iMsgType = 	(int)cIn.ReadByte();
		int iRet = (int)cIn.ReadByte();
		Debug2.Log(iSource + ", msgtype : " + iMsgType + ", res : " + iRet);
		// A result of 0 only shows a toast; no retry or further request follows.
		if(iRet==0)
		{
			BaseScene.Toast("Error Patch : " + iRet, 3f);
			return;
		}
		
		if(iMsgType == 5)
		{
			// These two ints, and the one after the file count, are read only to move past them.
			cIn.ReadInt();
			cIn.ReadInt();
			
			byte fullVersion = cIn.ReadByte();
			int iFileCnt = cIn.ReadInt();
			cIn.ReadInt();
			Debug2.Log("//////fullversion " + fullVersion + " ,FILECount " + iFileCnt);
			
			int iLen = cIn.ReadInt();
			string strServerVer = cIn.ReadString(iLen);
			string strLocalVer = T3Lua.GetString("APP_VERSION_A");
			
			Debug.Log(strLocalVer + " **AppVersion** " + strServerVer);
			
			int localAppVer = ParseInt(strLocalVer);
			int serverAppVer = ParseInt(strServerVer);
			
			// If the local app version is older, processing stops with the update popup, and the
			// completion delegate is never called on this path.
			if (localAppVer < serverAppVer)
			{
				// New Version!!!!!.
				PopupHaveNewVersion.InstantiatePrefab(SIntro._this.gameObject, T3Popup.E_TYPE.OK);
				return;
			}
			else
			{
				// When files are pending, a fullVersion of 0 requests the list and any other value
				// quits the app. With no files, the bar fills and completion fires at once.
				if(0 < iFileCnt)
				{
					if(fullVersion == 0)
					{
						RequestDetail(cs);
					}
					else
					{
						// FullDown
						// Quit Application.
						Application.Quit();
					}
				}
				else
				{
					// End.
					SetGauge("Patch/bar", BAR_LENGTH, 1);
					AMisc.SetTextDynamic("Patch/font", string.Empty);
					_delegatePatchComplete();
				}
			}
			
		}
		else if(iMsgType == 4)
		{
			int iCnt = cIn.ReadInt();
			// SavedFiles compares the number of finished patches against this count.
			_iTotal = iCnt;
			Debug2.Log("cnt ////////////////////->" + iCnt);
			SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 0);
			// Counts iCnt down to 0, so a count of 0 or less reads no records.
			for(;0<iCnt;--iCnt)
			{
				int iVersion = cIn.ReadInt();
				
				PatchInfo patchinfo = new PatchInfo();
				patchinfo.fileurllen = cIn.ReadInt();
				patchinfo.fileurl = cIn.ReadString(patchinfo.fileurllen);
				patchinfo.filenamelen = cIn.ReadInt();
				patchinfo.filename = cIn.ReadString(patchinfo.filenamelen);
				patchinfo.filesize = cIn.ReadInt();
				patchinfo.chksumlen = cIn.ReadInt();
				patchinfo.chksum = cIn.ReadBytes(patchinfo.chksumlen);
				patchinfo.option = (int)cIn.ReadByte();
				patchinfo.completed = false;
				
				// For a repeated version the first record stays in the dictionary, yet AddPatch
				// still runs with the later record's URL.
				if(!_dicData.ContainsKey(iVersion))
				{
					_dicData.Add(iVersion, patchinfo);	
				}
				
				Debug2.Log(patchinfo.fileurl + " --- " + iVersion + " --- " + patchinfo.option);
				_patchmanager.AddPatch(iVersion, patchinfo.fileurl,
									   new Patch.PatchManager.ProcessCallback(PatchProcess),
									   new Patch.PatchManager.SaveCallback(PatchSaveAssetCompleted),
									   new Patch.PatchManager.UnpackSaveCallback(PatchUnpackCompleted));
				_patchmanager.StartPatch();
			}
			
		}
		
	}
	
	private int PatchProcess(Patch.PatchBase patchBase)
	{
		WWW www = patchBase.patchObject;
		if(www.isDone == false)
		{
			SetPatch(_iCurrent, _iTotal, BAR_LENGTH, www.progress);
			
			return 0;
		}
		
		SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 1);
		
		string strError = www.error;
		// A download error is shown as a toast and returns -1.
		if(null != strError)
		{
			Debug2.Log(strError);
			BaseScene.Toast(strError, 3f);
			return -1;
		}
		
		// Option 1 returns 1 and any other option returns 2. The lookup throws if this version
		// never came from the file list.
		PatchInfo patchinfo = _dicData[patchBase.fileversion];
		if(1 == patchinfo.option)
		{
			return 1;
		}
		
		return 2;
	}
	
	private bool PatchSaveAssetCompleted(Patch.PatchBase patchBase)
	{
		PatchInfo patchinfo = _dicData[patchBase.fileversion];
		byte[] bytes = patchBase.patchObject.bytes;

		string strPath = Application.persistentDataPath;
		Debug2.Log("╤ьап╟Ч " + strPath + "/" + patchinfo.filename);
		string strFile = strPath + "/" + patchinfo.filename;
		// A filename that resolves outside persistentDataPath, e.g. "../x", returns false and
		// writes nothing.
		if(!IsInsideFolder(strPath, strFile)) return false;
		bool bResult = Patch.PatchManager.SaveFile(strFile, bytes, true);
		if(bResult)
		{
			SavedFiles(patchBase);
		}

		return bResult;
	}
	
	private bool PatchUnpackCompleted(Patch.PatchBase patchBase, TextAsset o)
	{
		string strDocuments = Application.persistentDataPath;
		
		string strOName = o.name;
		// Only the text between the first and second dot picks the folder. "icon.jpg" is saved as
		// png/icon.jpg, while "a.b.txt" gives "b" and is not saved, and a name without a dot is
		// skipped. Skipped files still return true.
		string[] strExt = strOName.Split(new char[]{'.'});
		if(1 < strExt.Length)
		{
			string tempstr = strExt[1].ToLower();
			if(tempstr.CompareTo("jpg") == 0)	tempstr = "png";
			
			if( tempstr.CompareTo("lua") == 0 ||
				tempstr.CompareTo("png") == 0 ||
				tempstr.CompareTo("txt") == 0)
			{
				byte[] bytes = o.bytes;
				if(null == bytes) return false;
				
				if(!IsInsideFolder(strDocuments + "/" + tempstr, strDocuments + "/" + tempstr + "/" + strOName)) return false;
				bool bResult = Patch.PatchManager.SaveFile(strDocuments + "/" + tempstr + "/" + strOName, bytes, true);
				if(!bResult) return false;
				
				// del.txt is first written, then passed to AMisc.RemoveFile with the same relative
				// path.
				if(0 == strOName.CompareTo("del.txt"))
				{
					AMisc.RemoveFile(Application.persistentDataPath, "/" + tempstr + "/" + strOName);
				}
			}
		}
		
		// Frees unused assets after every 100th file, counted by m_iFileCurrent.
		if(0 == patchBase.m_iFileCurrent % 100)
		{
			Resources.UnloadUnusedAssets();
		}
		
		// A whole package counts as one finished patch, reported once its last file is handled.
		if(patchBase.m_iFileCurrent == patchBase.m_iFileTotalCount)
		{
			SavedFiles(patchBase);
		}

		return true;
	}
	
	private static bool IsInsideFolder(string strBase, string strPath)
	{
		// Trailing separators are trimmed and one is added back, so "/d/png2/x" is not treated as
		// inside "/d/png". GetFullPath resolves ".." before the ordinal prefix test.
		string strFullBase = System.IO.Path.GetFullPath(strBase).TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
		string strFull = System.IO.Path.GetFullPath(strPath);
		return strFull.StartsWith(strFullBase, StringComparison.Ordinal);
	}
	
	private void SavedFiles(Patch.PatchBase patchBase)
	{
		Resources.UnloadUnusedAssets();
		
		++_iCurrent;
		// Stores this patch's version, so the next launch's request starts from it even if a later
		// patch fails.
		IniManager.Instance.SetInt("FileVersion", patchBase.fileversion);

		if(_iCurrent >= _iTotal)
		{
			// Set before the delegate runs, so a disconnect from then on schedules no reconnect.
			_bEnd = true;
			_delegatePatchComplete();
			SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 1);
		}
		else
		{
			SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 1);
		}
	}
}
