/*
 * Tracks one download-and-cache job per full file path in a SortedList. Adding a path that is
 * already tracked only attaches another user object to the existing job. Otherwise a WebCacheBase
 * is created, stored and started. Update checks every job once per call, and Completed drops a job
 * by its path. CheckValidation accepts content only if it starts with a PNG or JPEG signature.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using LuaInterface;

namespace WebCache
{
    public class WebCacheManager
    {		
		/// <summary>
		/// Keys are full file paths and values are WebCacheBase jobs.
		/// </summary>
		public SortedList m_caches;		
		public WebCacheManager ()
		{ 			
			m_caches = new SortedList ();
		}
		
		public bool AddWebCache (string datapath, string filename, string url, LuaCallback luaProcessCallback, object userObject)
		{
			try {
				string fullFileName;
				// "data/png" with "a.png" gives "data/png/a.png"; a path with no '/' is joined
				// with no separator.
				if (datapath.Length == 0) {
					fullFileName = filename;
				} else if (-1 < datapath.LastIndexOf ('/', datapath.Length - 1)) {
					fullFileName = datapath + "/" + filename;
				} else {
					fullFileName = datapath + filename;		
				}
				
				if (!m_caches.ContainsKey (fullFileName)) {					
					WebCacheBase webCacheBase = new WebCacheBase (
						this, datapath, filename, fullFileName, url, luaProcessCallback, userObject);					
					m_caches.Add (webCacheBase.fullFileName, webCacheBase);					
					webCacheBase.Start ();							
				} else {
					((WebCacheBase)m_caches [fullFileName]).AddUserObject (userObject);				
				}
				
				return true;
			} catch (Exception e) {
				Debug2.Log (e.ToString ());
				return false;
			}	
		}		
		
		/// <summary>
		/// Takes url before filename, the reverse of the other overload.
		/// </summary>
		public bool AddWebCache (string datapath, string url, string filename, _delegateProcess process, object userObject)
		{
			try {	
				string fullFileName;
				if (datapath.Length == 0) {
					fullFileName = filename;
				} else if (-1 < datapath.LastIndexOf ('/', datapath.Length - 1)) {
					fullFileName = datapath + "/" + filename;
				} else {
					fullFileName = datapath + filename;					
				}
				
				if (!m_caches.ContainsKey (fullFileName)) {
					WebCacheBase webCacheBase = new WebCacheBase (this, datapath, filename, fullFileName, url, process, userObject);
					m_caches.Add (webCacheBase.fullFileName, webCacheBase);					
					webCacheBase.Start ();		
				} else {
					((WebCacheBase)m_caches [fullFileName]).AddUserObject (userObject);
				}
				
				return true;
			} catch (Exception e) {
				Debug2.Log (e.ToString ());
				return false;
			}	
		}
				
		public bool Update (MonoBehaviour pgo)
		{			
			if (m_caches.Count == 0) {
				return false;
			}		
					
			// Works on a copy, so the loop does not walk m_caches itself, which Completed can
			// shrink.
			WebCacheBase[] ary = new WebCacheBase[m_caches.Count];
			for (int i = 0; i < m_caches.Count; i++) {
				ary [i] = (WebCacheBase)m_caches.GetByIndex (i);
			}
			for (int i = 0; i < ary.Length; i++) {
				ary [i].Check ();
			}
		
			return true;
		}			
		
		public void Dispose (string strFileName)
		{
			try {
				// The built path always contains '/', so the separator branch is taken.
				string datapath = Application.persistentDataPath + "/png";
				string filename = strFileName + ".png";
				string fullFileName = string.Empty;
				
				if (datapath.Length == 0) {
					fullFileName = filename;
				} else if (-1 < datapath.LastIndexOf ('/', datapath.Length - 1)) {
					fullFileName = datapath + "/" + filename;
				} else {
					fullFileName = datapath + filename;			
				}			
				
				int i = 0;
				foreach (var item in m_caches) {
					Debug2.Log (i++ + "  " + item.ToString ());
				}
				
				// The job is disposed but left in m_caches; in this class only Completed removes
				// entries.
				if (m_caches.Contains (fullFileName)) {
					((WebCacheBase)m_caches [fullFileName]).Dispose ();
				}
			}
			catch (Exception e) {
				Debug2.Log (e);
			}
			
		}
		
		public void Completed (string fullFileName)
		{			
			m_caches.Remove (fullFileName);
		}
		
		public virtual bool CheckValidation (byte[] contents)
		{
			if (contents == null) 
				return false;
			
			try {
				// Arrays too short for these checks throw inside the try and are treated as
				// invalid.
				if ((contents [0] == (byte)0x89) && (contents [1] == (byte)0x50) && (contents [2] == (byte)0x4E) && (contents [3] == (byte)0x47)) {
					return true;
				} else if ((contents [0] == (byte)0xFF) && (contents [1] == (byte)0xD8)) {
					return true;
				}				
			} catch (Exception) {}
			
			Debug2.Log ("Invalid File Format !!!");
			return false;
		}   	
    }
}
