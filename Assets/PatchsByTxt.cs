/*
 * Downloads content patches at startup and drives a progress bar and status label while it works.
 * Init requests a revision JSON from the CDN, and WaitForRequest parses it. The result either
 * stops on a newer app version, finishes when the saved revision is already current, or starts a
 * second request for a URL list with one entry per revision. Each listed revision is queued on a
 * Patch.PatchManager, which Update polls every frame and which calls back PatchProcess for
 * progress, PatchSaveAssetCompleted for a raw file and PatchUnpackCompleted for each unpacked
 * asset. SavedFiles counts finished revisions, stores the revision under "FileVersion" and fires
 * the completion delegate once the count reaches the total. SetDelegate may be called at any point
 * in this flow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class PatchsByTxt : MonoBehaviour {

    public delegate void DelegatePatchComplete();

    /// <summary>
    /// Full gauge width handed to SetGauge, which multiplies it by progress; a progress of 0.5
    /// gives a width of 540.
    /// </summary>
    private const int BAR_LENGTH = 1080;
    /// <summary>
    /// Static handle to the instance, assigned in Start before Init runs.
    /// </summary>
    public static PatchsByTxt _this;
    private DelegatePatchComplete _delegatePatchComplete;

    /// <summary>
    /// Last revision recorded under the "FileVersion" ini key; only revisions greater than this are
    /// queued.
    /// </summary>
    private int _iSavedRevision;
    /// <summary>
    /// Count of revisions finished through SavedFiles, shown against _iTotal in the label as
    /// [cur/total].
    /// </summary>
    private int _iCurrent;
    private int _iTotal;
    private Patch.PatchManager _patchmanager;
    private class PatchInfo
    {
        /// <summary>
        /// A value of 1 makes PatchProcess return 1 for this revision; any other value makes it
        /// return 2.
        /// </summary>
        public int iOption;
        public string strUrl;
        public string strFilename;
    };
    /// <summary>
    /// Keyed by revision number; the callbacks look entries up by patchBase.fileversion, so every
    /// queued revision must be a key here.
    /// </summary>
    Dictionary<int, PatchInfo> _dicData;
    WWW _wwwRev;
    WWW _wwwUrl;
    string _strOS;
    string _strAppVersion;

    void OnDestroy()
    {
    }

    void Start()
    {
        _this = this;
        Init();
    }

    void Update()
    {
        // Patching only advances through this per-frame poll, which is where the manager runs the
        // callbacks bound in WaitForRequest.
        _patchmanager.Check(this);
    }    
	
	public void SetDelegate(DelegatePatchComplete delegatePatchComplete)
    {
        Debug2.Log(">>>> Patch SetDelegate >> ");
        _delegatePatchComplete = delegatePatchComplete;

		// Repaints the gauge at zero with the current counts, so a delegate registered late still
		// sees the correct label.
		SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 0);
    }

    private void Init()
    {
        _patchmanager = new Patch.PatchManager();
        _dicData = new Dictionary<int, PatchInfo>();

        // Install runs first so that GetInt reads the stored revision.
        IniManager.Instance.Install();
        _iSavedRevision = IniManager.Instance.GetInt("FileVersion", 0);

        string strAppPath = Application.persistentDataPath;
        // Unpacked png and txt assets are written into these subfolders by PatchUnpackCompleted.
        if (!Patch.PatchManager.IsDirectory(strAppPath + "/png"))
        {
            Patch.PatchManager.CreateDirectory(strAppPath + "/png");
        }
        if (!Patch.PatchManager.IsDirectory(strAppPath + "/txt"))
        {
            Patch.PatchManager.CreateDirectory(strAppPath + "/txt");
        }

		_iCurrent = 0;
		_strAppVersion = T3Lua.GetString("APP_VERSION_A");
        // Inserted into both request names, so the first request asks for "/rev/aosrev.txt".
        _strOS = "aos";
        string strUrl = GetUrl("/rev/" + _strOS + "rev.txt");
        Debug.Log(strUrl);
        _wwwRev = new WWW(strUrl);
        StartCoroutine(WaitForRequest(_wwwRev));
    }

    IEnumerator WaitForRequest(WWW www)
    {
        // Waits until the download ends; the done branch below always ends with break, so the loop
        // body runs once.
        yield return www;

        while (true)
        {
            if (www.isDone)
            {
                if (www.error == null)
                {
                    Debug.Log("**************PATCH URL*************");

                    JSONNode nodeJson = JSON.Parse(www.text);
                    // Type 0 is the revision file and type 1 is the URL list; the same coroutine
                    // handles both, and the second request is started from case 0.
                    int iType = nodeJson["type"].AsInt;
                    switch (iType)
                    {
                        case 0:
                            {
                                string strNewAppVersion = (string)nodeJson["appver"];
                                Debug.Log(_strAppVersion + " **AppVersion** " + strNewAppVersion);

                                int iAppVersion = ParseInt(_strAppVersion);
                                int iNewAppVersion = ParseInt(strNewAppVersion);

                                // For example, "1.2.3" gives 1002003 and "1.3.0" gives 1003000, so
                                // the update popup opens and neither patching nor the delegate
                                // runs.
                                if (iAppVersion < iNewAppVersion)
                                {
                                    PopupHaveNewVersion.InstantiatePrefab(SIntro._this.gameObject, T3Popup.E_TYPE.OK);
                                    break;
                                }

                                int iRev = nodeJson["rev"].AsInt;
                                Debug.Log("revision " + iRev + " > " + _iSavedRevision);
                                // A newer revision leads to a request for the URL list at path +
                                // OS + "url.txt", which comes back into this coroutine as type 1.
                                if (iRev > _iSavedRevision)
                                {
                                    string strPath = (string)nodeJson["path"];
                                    string strUrl = GetUrl(strPath + _strOS + "url.txt");
                                    Debug.Log(strUrl);
                                    _wwwUrl = new WWW(strUrl);
                                    StartCoroutine(WaitForRequest(_wwwUrl));
                                }
                                else
                                {
                                    // End.
                                    SetGauge("Patch/bar", PatchsByTxt.BAR_LENGTH, 1);
                                    AMisc.SetTextDynamic("Patch/font", string.Empty);
                                    if(_delegatePatchComplete != null)
                                    {
                                        _delegatePatchComplete();
                                    }
                                }
                            }
                            break;
                        case 1:
                            {
                                // Only entries newer than the saved revision are kept; a repeated
                                // revision keeps its first entry.
                                JSONArray jaUrls = nodeJson["urls"].AsArray;
                                foreach (JSONNode node in jaUrls)
                                {
                                    int iRevision = node["rev"].AsInt;
                                    if (_iSavedRevision < iRevision)
                                    {
                                        PatchInfo patchinfo = new PatchInfo();
                                        patchinfo.iOption = node["opt"].AsInt;
                                        patchinfo.strUrl = GetUrl("/" + (string)node["url"]);
                                        // The file name is the text after the last slash of the
                                        // full URL; "/a/b/x.dat" gives "x.dat".
                                        int iLast = patchinfo.strUrl.LastIndexOf("/");
                                        patchinfo.strFilename = patchinfo.strUrl.Substring(iLast + 1);

                                        if (!_dicData.ContainsKey(iRevision))
                                        {
                                            _dicData.Add(iRevision, patchinfo);
                                        }
                                    }
                                }

                                // When no entry is newer, nothing is queued, SavedFiles never
                                // runs, and this path does not call the completion delegate.
                                _iTotal = _dicData.Count;

                                foreach (KeyValuePair<int, PatchInfo> patch in _dicData)
                                {
                                    int iRevision = patch.Key;
                                    PatchInfo stPatchInfo = patch.Value;

                                    Debug2.Log(stPatchInfo.strUrl + " --- " + iRevision + " --- " + stPatchInfo.iOption);
                                    _patchmanager.AddPatch(iRevision, stPatchInfo.strUrl,
                                                           new Patch.PatchManager.ProcessCallback(PatchProcess),
                                                           new Patch.PatchManager.SaveCallback(PatchSaveAssetCompleted),
                                                           new Patch.PatchManager.UnpackSaveCallback(PatchUnpackCompleted));
                                    _patchmanager.StartPatch();
                                }

                            }
                            break;
                    }
                }
                else
                {
                    // A failed request is only logged and toasted; nothing is retried and the
                    // delegate is not called.
                    Debug2.Log(www.error);
                    BaseScene.Toast(www.error, 3f);
                }
                www = null;
                break;
            }
        }
    }

    private int PatchProcess(Patch.PatchBase patchBase)
    {
        WWW www = patchBase.patchObject;
        if (www.isDone == false)
        {
            SetPatch(_iCurrent, _iTotal, BAR_LENGTH, www.progress);

            return 0;
        }
        SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 100);

        string strError = www.error;
        if (null != strError)
        {
            Debug2.Log(strError);
            BaseScene.Toast(strError, 3f);
            return -1;
        }

        // Throws KeyNotFoundException if the manager reports a revision that is not in _dicData.
        PatchInfo patchinfo = _dicData[patchBase.fileversion];
        if (1 == patchinfo.iOption)
        {
            return 1;
        }

        return 2;
    }
    
    /// <summary>
    /// Writes the downloaded bytes to persistentDataPath under the name taken from the URL, and
    /// counts the revision as done only when the save succeeds.
    /// </summary>
    private bool PatchSaveAssetCompleted(Patch.PatchBase patchBase)
    {
        PatchInfo patchinfo = _dicData[patchBase.fileversion];
        byte[] bytes = patchBase.patchObject.bytes;

        string strPath = Application.persistentDataPath;
        Debug2.Log("╤ьап╟Ч " + strPath + "/" + patchinfo.strFilename);
        string strFile = strPath + "/" + patchinfo.strFilename;
        // Returns false without writing when the name resolves outside persistentDataPath, for
        // example through ".." segments.
        if (!IsInsideFolder(strPath, strFile)) return false;
        bool bResult = Patch.PatchManager.SaveFile(strFile, bytes, true);
        if (bResult)
        {
            SavedFiles(patchBase);
        }

        return bResult;
    }

    private bool PatchUnpackCompleted(Patch.PatchBase patchBase, TextAsset o)
    {
        string strDocuments = Application.persistentDataPath;

        string strOName = o.name;
        // The extension is the second dot-separated part, so "a.b.txt" yields "b". "icon.JPG"
        // gives "jpg", which is mapped to "png", so the file is saved as png/icon.JPG. Only lua,
        // png and txt files are written; other assets are skipped but still counted as processed.
        string[] strExt = strOName.Split(new char[] { '.' });
        if (1 < strExt.Length)
        {
            string tempstr = strExt[1].ToLower();
            if (tempstr.CompareTo("jpg") == 0) tempstr = "png";

            if (tempstr.CompareTo("lua") == 0 ||
                tempstr.CompareTo("png") == 0 ||
                tempstr.CompareTo("txt") == 0)
            {
                byte[] bytes = o.bytes;
                if (null == bytes) return false;

                if (!IsInsideFolder(strDocuments + "/" + tempstr, strDocuments + "/" + tempstr + "/" + strOName)) return false;
                bool bResult = Patch.PatchManager.SaveFile(strDocuments + "/" + tempstr + "/" + strOName, bytes, true);
                if (!bResult) return false;

                // A file named del.txt is saved and then removed again through AMisc.RemoveFile,
                // using the same relative path.
                if (0 == strOName.CompareTo("del.txt"))
                {
                    AMisc.RemoveFile(Application.persistentDataPath, "/" + tempstr + "/" + strOName);
                }
            }
        }

        // Frees unused assets on every hundredth file, and also when the counter is 0, to keep
        // memory bounded during large unpacks.
        if (0 == patchBase.m_iFileCurrent % 100)
        {
            Resources.UnloadUnusedAssets();
        }

        // The last file of a pack completes its revision.
        if (patchBase.m_iFileCurrent == patchBase.m_iFileTotalCount)
        {
            SavedFiles(patchBase);
        }

        return true;
    }

    private static bool IsInsideFolder(string strBase, string strPath)
    {
        // Both paths are normalized by GetFullPath, and the base ends in exactly one separator, so
        // "/d/txt" does not match "/d/txt2/x". The comparison is ordinal and case-sensitive.
        string strFullBase = System.IO.Path.GetFullPath(strBase).TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
        string strFull = System.IO.Path.GetFullPath(strPath);
        return strFull.StartsWith(strFullBase, System.StringComparison.Ordinal);
    }

    /// <summary>
    /// Stores each finished revision at once, so "FileVersion" holds the revision of whichever
    /// patch completed last.
    /// </summary>
    private void SavedFiles(Patch.PatchBase patchBase)
    {
        Resources.UnloadUnusedAssets();

        ++_iCurrent;
        IniManager.Instance.SetInt("FileVersion", patchBase.fileversion);

        if (_iCurrent >= _iTotal)
        {
            // On the final revision the delegate fires before the gauge is repainted; otherwise
            // only the gauge and label update.
            if(_delegatePatchComplete != null)
            {
                _delegatePatchComplete();
            }
            SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 100);
        }
        else
        {
            SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 100);
        }
    }

    private string GetUrl(string strPath)
    {
        // Paths passed here begin with "/" and are appended straight to the base.
        string strCdn = SharedData.stAuthLine.CDNSERVER_HTTP;

        // When iUseLineCDN is 0, a toast is shown and a fixed base replaces the configured CDN
        // base.
        if (SharedData.stAuthLine.iUseLineCDN == 0)
        {
            BaseScene.Toast("CDN Use Obsanor : Fix LINE_USE_CDN = 1", 5f);
            strCdn = "http://patch-cdn.example";
        }
        return strCdn + strPath;
    }

    public void SetPatch(int iCur, int iTotal, int iWidth, float fProgress)
    {
		// The gauge is clamped to 1, but the label uses network message 3 only when the counts
		// match and fProgress is exactly 100; download fractions always show message 2.
		SetGauge("Patch/bar", iWidth, Mathf.Min(fProgress, 1f));
		
		if(iCur == iTotal && fProgress == 100)
			AMisc.SetTextDynamic("Patch/font", string.Format("{0} [{1}/{2}]", StringData.dicNetworkMsg[3].GetDesc(), iCur, iTotal));
		else
			AMisc.SetTextDynamic("Patch/font", string.Format("{0} [{1}/{2}]", StringData.dicNetworkMsg[2].GetDesc(), iCur, iTotal));
        
    }

    /// <summary>
    /// Returns null when no object has that name. Scaling the texture U by progress crops the image
    /// in step with the width instead of stretching it.
    /// </summary>
    public static GameObject SetGauge(string strObjName, float fWidth, float fProgress)
    {
        GameObject gameObj = GameObject.Find(strObjName);
        if (null == gameObj)
        {
            return null;
        }

        exSprite spr = gameObj.GetComponent<exSprite>();
        spr.width = fWidth * fProgress;
        spr.renderer.material.SetTextureScale("_MainTex", new Vector2(fProgress, 1f));
        spr.Commit();

        return spr.gameObject;
    }

    /// <summary>
    /// Turns "major.minor.patch" into major*1000000 + minor*1000 + patch, so "2.10.5" gives
    /// 2010005. Any string without exactly three parts returns 1000000, and a non-numeric part
    /// throws.
    /// </summary>
    int ParseInt(string strVal)
    {
        int iVal = 0;
        string[] aa = strVal.Split(new char[] { '.' });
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
}
