/*
 * Downloads versioned patch bundles one at a time, each described by a PatchBase holding its URL
 * and either C# delegates or Lua callbacks. PatchManager keeps the patches in a SortedList keyed
 * by version, and StartPatch begins the lowest one. The host then polls PatchManager.Check with a
 * MonoBehaviour, and each poll asks the process callback for a code: 2 runs Save as a coroutine, 1
 * runs UnpackSave. On a finished download, 1 or 2 removes that version, while any other code stops
 * the patch and keeps it queued. A successful Save or UnpackSave starts the next version, so
 * patches chain in ascending order.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace Patch
{
    /// <summary>
    /// One patch download. _bLua picks which callback set every step uses, and the other set stays
    /// null.
    /// </summary>
    public class PatchBase
    {
        private bool _bLua;
        private int m_fileversion;          // 파일버전
        private string m_url;               // 파일 URL
        private PatchManager.ProcessCallback _fnProcessCallback;
        private PatchManager.SaveCallback _fnSaveCallback;
        private PatchManager.UnpackSaveCallback _fnUnpackSaveCallback;
        private LuaCallback m_luaProcessCallback;
        private LuaCallback m_luaSaveCallback;
        private LuaCallback m_luaUnpackSaveCallback;

        private WWW m_web;                          // WWW핸들
        private PatchManager m_patchManager;        // 패치메니져

        /// <summary>
        /// Progress counters filled by UnpackSave and Save: total items, 1-based index of the item
        /// being saved, and a failure count. All three are -1 after a failed Save or when LoadAll
        /// returns null.
        /// </summary>
        public int m_iFileTotalCount;               // 총 파일 갯수
        public int m_iFileCurrent;                  // 현재 어느 파일
        private int m_iErrorFileCurrent;            // m_iFileCurrent입장에서 에러난 부분

        public PatchBase(PatchManager patchManager,
            int fileversion, string url, PatchManager.ProcessCallback fnProcessCallback, PatchManager.SaveCallback fnSaveCallback, PatchManager.UnpackSaveCallback fnUnpackSaveCallback)
        {
            _bLua = false;

            m_patchManager = patchManager;
            m_fileversion = fileversion;
            m_url = url;
            _fnProcessCallback = fnProcessCallback;
            _fnSaveCallback = fnSaveCallback;
            _fnUnpackSaveCallback = fnUnpackSaveCallback;
        }

        public PatchBase(PatchManager patchManager,
            int fileversion, string url, LuaCallback luaProcessCallback, LuaCallback luaSaveCallback, LuaCallback luaUnpackSaveCallback)
        {
            _bLua = true;

            m_patchManager = patchManager;
            m_fileversion = fileversion;
            m_url = url;
            m_luaProcessCallback = luaProcessCallback;
            m_luaSaveCallback = luaSaveCallback;
            m_luaUnpackSaveCallback = luaUnpackSaveCallback;
        }
                
        public WWW patchObject
        {
            get
            {
                return m_web;
            }
        }


        public string url
        {
            get
            {
                return m_url;
            }
        }

        public int fileversion
        {
            get
            {
                return m_fileversion;
            }
        }

        public LuaCallback luaProcessCallback
        {
            get
            {
                return m_luaProcessCallback;
            }
        }

        public LuaCallback luaSaveCallback
        {
            get
            {
                return m_luaSaveCallback;
            }
        }
        public LuaCallback luaUnpackSaveCallback
        {
            get
            {
                return m_luaUnpackSaveCallback;
            }
        }


        public PatchManager patchManager
        {
            get
            {
                return m_patchManager;
            }
        }

        public int FileTotalCount
        {
            get
            {
                return m_iFileTotalCount;
            }
        }


        /// <summary>
        /// Returns -1 before Start, or when any of the three callbacks for the chosen mode is
        /// missing. In the missing-callback case the version is removed from the manager, so it is
        /// never retried. Otherwise it returns whatever the process callback returns.
        /// </summary>
        public int Check()
        {
            if (null == m_web)
            {
                return -1;
            }
            int ret = 0;
            if(!_bLua)
            {
                if( (null == _fnProcessCallback) || (null == _fnSaveCallback) || (null == _fnUnpackSaveCallback) )
                {
                    m_patchManager.Completed(m_fileversion);
                    return -1;
                }
                ret = _fnProcessCallback(this);
            }
            else
            {
                if( (null == m_luaProcessCallback) || (null == m_luaSaveCallback) || (null == m_luaUnpackSaveCallback) )
                {
                    m_patchManager.Completed(m_fileversion);
                    return -1;
                }
                ret = m_luaProcessCallback.CallFunctionFromStack<int, PatchBase>(this);
            }
            // The outcome is decided only once the download has finished. A code of 1 or 2 removes
            // this version from the manager, and PatchManager.Check starts the follow-up
            // coroutine. Any other code disposes the download and stops the patch without removing
            // it, so the next StartPatch retries the same version with a fresh download.
            if (m_web.isDone)
            {
                if ((ret == 2) || (ret == 1))
                {
                    m_patchManager.Completed(m_fileversion);
                }
                else
                {
                    m_web.Dispose();
                    m_web = null;
                    m_patchManager.StopPatch(m_fileversion);
                }
            }
            return ret;
        }

        /// <summary>
        /// Refuses a second start while a download handle exists, returning false.
        /// </summary>
        public bool Start()
        {
            if (null != m_web)
            {
                return false;
            }
            m_web = new WWW(m_url);
            return true;
        }

        /// <summary>
        /// Hands every TextAsset in the downloaded bundle to the unpack-save callback, one per
        /// frame. m_iFileCurrent is incremented before the callback, so it reads 1 for the first
        /// asset. With 3 assets, a failure on the second leaves total 3, current 2 and error count
        /// 1.
        /// </summary>
        public IEnumerator UnpackSave()
        {
            bool ret = true;
            object[] objs = m_web.assetBundle.LoadAll(typeof(TextAsset));
            if (null != objs)
            {
                m_iFileTotalCount = objs.Length;
                m_iFileCurrent = 0;
                m_iErrorFileCurrent = 0;
                foreach (object obj in objs)
                {
                    m_iFileCurrent++;
                    if(!_bLua)
                    {
                        if (_fnUnpackSaveCallback(this, (TextAsset)obj) == false)
                        {
                            m_patchManager.StopPatch(m_fileversion);
                            ret = false;
                            m_iErrorFileCurrent++;
                            break;
                        }
                    }
                    else
                    {
                        if(m_luaUnpackSaveCallback.CallFunctionFromStack<bool, PatchBase, TextAsset>(this, (TextAsset)obj) == false)
                        {
                            m_patchManager.StopPatch(m_fileversion);
                            ret = false;
                            m_iErrorFileCurrent++;
                            break;
                        }
                    }
                    yield return null;
                }
                // The bundle is unloaded together with its loaded objects, and the download is
                // disposed, on both success and failure. Only full success starts the next patch.
                m_web.assetBundle.Unload(true);
                m_web.Dispose();
                if (ret)
                {
                    m_patchManager.StartPatch();
                }
            }
            else
            {
                m_iFileTotalCount = -1;
                m_iFileCurrent = -1;
                m_iErrorFileCurrent = -1;
                m_web.assetBundle.Unload(true);
                m_web.Dispose();
            }
        }

        /// <summary>
        /// Single-step variant for patches that are saved as a whole: the save callback runs once.
        /// The counters become 1 of 1 on success and -1 on failure.
        /// </summary>
        public IEnumerator Save()
        {
            bool bSave = false;
            if(!_bLua)
            {
                bSave = _fnSaveCallback(this);
            }
            else
            {
                bSave = m_luaSaveCallback.CallFunctionFromStack<bool, PatchBase>(this);
            }
            if (false == bSave)
            {
                m_iFileTotalCount = -1;
                m_iFileCurrent = -1;
                m_iErrorFileCurrent = -1;
                m_patchManager.StopPatch(m_fileversion);
                m_web.assetBundle.Unload(true);
            }
            else
            {
                m_iFileTotalCount = 1;
                m_iFileCurrent = 1;
                m_iErrorFileCurrent = 0;
                m_web.assetBundle.Unload(true);
                // StartPatch picks the lowest remaining version, because this one was already
                // removed by the Completed call in Check.
                m_patchManager.StartPatch();
            }
            yield return null;
        }
    }//class PatchBase

    /// <summary>
    /// Owns the pending patches and the one in progress, m_patchbase. A null m_patchbase means no
    /// patch is running.
    /// </summary>
    public class PatchManager
    {
        public delegate int ProcessCallback(PatchBase patchBase);
        public delegate bool SaveCallback(PatchBase patchBase);
        public delegate bool UnpackSaveCallback(PatchBase patchBase, TextAsset tasset);

        private SortedList m_patches;                       
        private bool m_errorflag;                           
        private int m_totalprocesscount;                    

        private PatchBase m_patchbase;                  

        public PatchManager()
        {
            m_patches = new SortedList();
        }

        public PatchBase patchBase
        {
            get
            {
                return m_patchbase;
            }
        }

        /// <summary>
        /// SortedList rejects a duplicate version with an exception, which is logged and reported
        /// as false; the earlier entry is kept.
        /// </summary>
        public bool AddPatch(int fileversion, string url, ProcessCallback fnProcessCallback, SaveCallback fnSaveCallback, UnpackSaveCallback fnUnpackSaveCallback)
        {
            try
            {
                m_patches.Add(fileversion, new PatchBase(this, fileversion, url, fnProcessCallback, fnSaveCallback, fnUnpackSaveCallback));
                return true;
            }
            catch (Exception e)
            {
                Debug2.Log(e.ToString());
                return false;
            }
        }

        public bool AddPatchForLua(int fileversion, string url, LuaCallback luaProcessCallback, LuaCallback luaSaveCallback, LuaCallback luaUnpackSaveCallback)
        {
            try
            {
                m_patches.Add(fileversion, new PatchBase(this, fileversion, url, luaProcessCallback, luaSaveCallback, luaUnpackSaveCallback));
                return true;
            }
            catch (Exception e)
            {
                Debug2.Log(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Index 0 of the SortedList is the smallest version number. Returns false when the list is
        /// empty or when that patch already has a download handle.
        /// </summary>
        public bool StartPatch()
        {
            try
            {
                if (0 == m_patches.Count)
                {
                    m_patchbase = null;
                    return false;
                }

                m_patchbase = (PatchBase)m_patches.GetByIndex(0);
                return m_patchbase.Start();
            }
            catch (Exception e)
            {
                Debug2.Log(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Clears only the current patch. The entry stays in the list, so calling StartPatch again
        /// picks the same version first.
        /// </summary>
        public void StopPatch(int fileversion)
        {
            m_patchbase = null;
        }

        public bool IsPatch()
        {
            return (null == m_patchbase) ? false : true;
        }

        /// <summary>
        /// Removes the version for good and goes idle. Removing a version that is not in the list
        /// does nothing.
        /// </summary>
        public void Completed(int fileversion)
        {
            m_patches.Remove(fileversion);
            m_patchbase = null;
        }

        IEnumerator TriggerSave(MonoBehaviour pgo, PatchBase patchBase)
        {
            yield return pgo.StartCoroutine(patchBase.Save());
        }
        IEnumerator TriggerUnpackSave(MonoBehaviour pgo, PatchBase patchBase)
        {
            yield return pgo.StartCoroutine(patchBase.UnpackSave());
        }

        public int Check(MonoBehaviour pgo)
        {
            if (null == m_patchbase)
            {
                return -1;
            }

            // The current patch is captured first, because PatchBase.Check may call Completed or
            // StopPatch, which null m_patchbase before the coroutines below need it.
            PatchBase patchBase = m_patchbase;

            int ret = m_patchbase.Check();
            if (2 == ret)
            {
                // Codes 2 and 1 start their coroutines whether or not the download has finished;
                // the process callback alone decides when to return them.
                pgo.StartCoroutine(TriggerSave(pgo, patchBase));
            }
            else if (1 == ret)
            {
                pgo.StartCoroutine(TriggerUnpackSave(pgo, patchBase));
            }
            return ret;
        }

        /// <summary>
        /// Directory.CreateDirectory also succeeds when the directory already exists, so true means
        /// the directory is there.
        /// </summary>
        public static bool CreateDirectory(string dir)
        {
            try
            {
                Directory.CreateDirectory(dir);
                return true;
            }
            catch (Exception e)
            {
                Debug2.Log(e.ToString() + " :: " + dir);
                return false;
            }
        }

        public static bool IsDirectory(string dir)
        {
            return Directory.Exists(dir);
        }

        public static void RemoveDirectory(string dir)
        {
            try
            {
                // This delete is not recursive: a directory that still has contents throws, and
                // the error is only logged.
                Directory.Delete(dir);
            }
            catch (Exception e)
            {
                Debug2.Log(e.ToString() + " :: " + dir);
            }
        }

        public static bool SaveFile(string filename, byte[] contents, bool overwrite)
        {
            try
            {
                // With overwrite false, an existing file is left alone and false is returned.
                // Otherwise File.Create truncates the existing file.
                if ((false == overwrite) && (File.Exists(filename)))
                {
                    return false;
                }

                FileStream fs = File.Create(filename);
                fs.Write(contents, 0, contents.Length);
                fs.Close(); fs = null;
                // Resources.UnloadUnusedAssets runs after every successful write.
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e)
            {
                Debug2.Log(e.ToString() + " :: " + filename);
                return false;
            }

            return true;
        }

        public static void RemoveFile(string filename)
        {
            try
            {
                File.Delete(filename);
            }
            catch (Exception e)
            {
                Debug2.Log(e.ToString() + " :: " + filename);
            }
        }

        public static bool RenameFile(string oldfilename, string newfilename)
        {
            try
            {
                // File.Move throws when the target already exists; this is logged and reported as
                // false.
                File.Move(oldfilename, newfilename);
            }
            catch (Exception e)
            {
                Debug2.Log(e.ToString() + " :: " + oldfilename + " :: " + newfilename);
                return false;
            }
            return true;
        }

    }//public class PatchManager
}
