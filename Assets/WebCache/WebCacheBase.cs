/*
 * Downloads one URL into a file under a data directory, or reuses that file when it already exists
 * with non-zero length. The result is reported through a Lua callback or a C# delegate. Start
 * decides between cache and download. Each call to Check then watches the WWW, validates the bytes
 * and writes them asynchronously, and restarts a stalled download. Once the entry registered for
 * the file path has finished writing, Check invokes the callback and calls Completed. Several
 * requesters can share one download through AddUserObject, and Dispose releases the download
 * handle and the file stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace WebCache
{
    public class WebCacheBase
    {
        /// <summary>
        /// Seconds between progress samples; an unchanged sample restarts the download.
        /// </summary>
        const float TIMEOUT = 60f;

        private string m_url;
        private string m_dataPath;
        private string m_fileName;
        private List<object> m_listUserObjects;
        private _delegateProcess m_delegateProcess;
        private LuaCallback m_luaProcessCallback;
        private WWW m_web;                          // WWW핸들
        private WebCacheManager m_webcacheManager; // 웹캐쉬메니져
        private string m_error;
        private bool m_isDone;
        private string m_fullFileName;
        private FileStream m_file;
        /// <summary>
        /// Chooses which callback Check invokes: true for the Lua callback, false for the delegate.
        /// </summary>
        bool b_bLuaDelagate;      
        private bool m_bWriteComplete;
                
        /// <summary>
        /// Stall watch: the last sampled progress, and the time at which progress is next compared.
        /// </summary>
        private float _fLastProgress;
        private float _fLastProgressTime;

        public WebCacheBase(WebCacheManager webcacheManager, string dataPath, string fileName, string fullFileName, string url, LuaCallback luaProcessCallback, object userObject)
        {
            m_webcacheManager = webcacheManager;
            m_url = url;
            m_dataPath = dataPath;
            m_fileName = fileName;
            m_fullFileName = fullFileName;
            b_bLuaDelagate = true;
            m_luaProcessCallback = luaProcessCallback;
            m_delegateProcess = null;

            m_listUserObjects = new List<object>();
            m_listUserObjects.Add(userObject);

            m_error = null;
            m_isDone = false;

            _fLastProgress = -1;
            _fLastProgressTime = Time.realtimeSinceStartup + TIMEOUT;

        }
        public WebCacheBase(WebCacheManager webcacheManager, string dataPath, string fileName, string fullFileName, string url, _delegateProcess delegateProcess, object userObject)
        {
            m_webcacheManager = webcacheManager;
            m_url = url;
            m_dataPath = dataPath;
            m_fileName = fileName;
            m_fullFileName = fullFileName;
            b_bLuaDelagate = false;
            m_luaProcessCallback = null;
            m_delegateProcess = delegateProcess;

            m_listUserObjects = new List<object>();
            m_listUserObjects.Add(userObject);

            m_error = null;
            m_isDone = false;

            _fLastProgress = -1;
            _fLastProgressTime = Time.realtimeSinceStartup + TIMEOUT;

        }

        public string url
        {
            get 
            {
                return m_url;
            }
        }
        public string filename
        {
            get 
            {
                return m_fileName;
            }
        }
        public string datapath
        {
            get 
            {
                return m_dataPath;
            }
        }
        public string fullFileName
        {
            get
            {
                return m_fullFileName;
            }
        }

        public bool isDone
        {
            get
            {
                return m_isDone;
            }
        }

        public string error
        {
            get
            {
                return m_error;
            }
        }

        /// <summary>
        /// True when no download handle exists, which is the case after a cache hit or before
        /// Start.
        /// </summary>
        public bool isCache
        {
            get
            {
                return (null == m_web);
            }
        }

        public float progress
        {
            get
            {
                // While downloading this is the WWW progress. Without a handle it is 1 once done
                // (a cache hit or a failed directory creation) and 0 otherwise.
                if(null != m_web)
                {
                    return m_web.progress;
                }
                if (m_isDone)
                {
                    return 1;
                }
                return 0;
            }
        }

        public bool IsbWriteComplete
        {
            get
            {
                return m_bWriteComplete;
            }
        }


        public bool Check()
        {
            // With neither callback there is nobody to notify, so the entry is handed back to the
            // manager at once.
            if ((null == m_luaProcessCallback) && (null == m_delegateProcess))
            {
                m_webcacheManager.Completed(m_fullFileName);
                return false;
            }

            // A cache hit or a not-yet-started entry has no handle, so Check returns false and
            // invokes no callback.
            if (null == m_web)
            {
                return false;
            }

            if (m_web.isDone)
            {
                m_isDone = m_web.isDone;
                if (null == m_web.error)
                {
                    // Validation is left to the manager. Rejected bytes skip the write and are
                    // reported as an error.
                    if (true == m_webcacheManager.CheckValidation(m_web.bytes))
                    {
                        try
                        {
                            // An existing non-empty file is never overwritten, and in that case
                            // m_bWriteComplete is never set.
                            if ((m_isDone) && ((false == File.Exists(m_fullFileName)) || (0 == new FileInfo(m_fullFileName).Length)))
                            {
                                m_file = File.Create(m_fullFileName);
                                if (null != m_file)
                                {
                                    // The write runs asynchronously, and EndWriteCallback sets
                                    // m_bWriteComplete when it ends, so the callback below usually
                                    // fires on a later Check.
                                    m_file.BeginWrite(m_web.bytes, 0, m_web.bytes.Length, EndWriteCallback, this);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            m_error = e.ToString();
                            // On a failed create or write, the partial file is deleted and the
                            // entry is marked written, so the callback still fires with error set.
                            m_bWriteComplete = true;
                            if (true == File.Exists(m_fullFileName))
                            {
                                File.Delete(m_fullFileName);
                            }
                        }
                    }
                    else
                    {
                        m_error = "invalid file format";
                        m_bWriteComplete = true;
                    }
                    _fLastProgress = 0;
                    _fLastProgressTime = Time.realtimeSinceStartup + TIMEOUT;
                }
                else
                {
                    // A download error also marks the entry written, so the callback runs in this
                    // same call with error holding the WWW message.
                    m_error = m_web.error;
                    m_bWriteComplete = true;
                }           
            }
            else
            {
                // Progress is compared only when the 60-second deadline passes. Example: 0.3 at
                // the deadline and 0.3 again 60 seconds later restarts the download, while 0.3
                // then 0.5 just sets a new deadline.
                if (_fLastProgressTime < Time.realtimeSinceStartup)
                {
                    if (_fLastProgress != m_web.progress)
                    {
                        _fLastProgress = m_web.progress;
                        _fLastProgressTime = Time.realtimeSinceStartup + TIMEOUT;
                    }
                    else
                    {
                        _fLastProgress = m_web.progress;
                        _fLastProgressTime = Time.realtimeSinceStartup + TIMEOUT;

                        if (null != m_web)
                        {
                            m_web.Dispose(); m_web = null;
                        }
                        // m_isDone is still false here, so Start downloads again unless a
                        // non-empty file now exists.
                        Start();
                        return false;
                    }
                }
            }

            // Every pass looks up the same key, m_fullFileName, rather than the i-th entry. The
            // work is therefore done on the entry registered for this file path, which may be a
            // different WebCacheBase.
            for (int i = 0; i < m_webcacheManager.m_caches.Count; i++)
            {
                if (!m_webcacheManager.m_caches.Contains(m_fullFileName))
                {
                    continue;
                }

                WebCacheBase webBase = (WebCacheBase)(m_webcacheManager.m_caches[m_fullFileName]);
                if (webBase.m_bWriteComplete) {
                    if(b_bLuaDelagate)
                    {
                        webBase.m_luaProcessCallback.CallFunctionFromStack<bool, WebCacheBase>(webBase);
                    } else {
                        // The delegate receives this instance, whereas the Lua callback receives
                        // the registered entry.
                        webBase.m_delegateProcess(this);
                    }
                    if (null != m_web)
                    {
                        m_webcacheManager.Completed(m_fullFileName);
                        m_web.Dispose();
                    }
                    else
                    {
                        m_webcacheManager.Completed(m_fullFileName);
                    }
                }
            }
            return true;
        }

        public void Dispose()
        {
            m_delegateProcess = null;
            m_luaProcessCallback = null;

            if (null != m_web)
            {
                m_web.Dispose(); m_web = null;
            }

            if (null != m_file)
            {
                m_file.Dispose();
            }
        }

        /// <summary>
        /// Finishes the asynchronous write and closes the file, then flags the entry the manager
        /// holds for this path, which is the flag Check tests.
        /// </summary>
        private void EndWriteCallback(IAsyncResult asyncResult)
        {
            m_file.EndWrite(asyncResult);
            m_file.Close();
            m_file = null;
            if (m_webcacheManager.m_caches.Contains(m_fullFileName))
            {
                ((WebCacheBase)m_webcacheManager.m_caches[m_fullFileName]).m_bWriteComplete = true;
            }
        }

        public bool Start()
        {
            // Refuses a restart while a download is running or once the entry is done.
            if ((null != m_web) || (m_isDone))
            {
                return false;
            }

            if (!Directory.Exists(m_dataPath))
            {
                try
                {
                    Directory.CreateDirectory(m_dataPath);
                }
                catch (Exception e)
                {
                    // A failed directory creation ends the entry as done with error set, and
                    // returns true as if it had started.
                    m_error = e.ToString();
                    m_isDone = true;
                    return true;
                }
            }
            else
            {
                if (File.Exists(m_fullFileName))
                {
                    FileInfo fileInfo = new FileInfo(m_fullFileName);
                    // A zero-length file counts as absent, so it is downloaded again. Check
                    // then overwrites it.
                    if (0 < fileInfo.Length)
                    {
                        m_isDone = true;
                        return true;
                    }
                }
            }

            m_web = new WWW(m_url);
            return true;
        }

        public void AddUserObject(object userObject)
        {
            m_listUserObjects.Add(userObject);
        }

        /// <summary>
        /// Returns a copy in insertion order, with the constructor's object first.
        /// </summary>
        public object[] GetUserObjects()
        {
            if (0 == m_listUserObjects.Count)
            {
                return null;
            }
            object[] userObjects = new object[m_listUserObjects.Count];
            for (int i = 0; i < m_listUserObjects.Count; i++)
            {
                userObjects[i] = m_listUserObjects[i];
            }
            return userObjects;
        }
    }
}
