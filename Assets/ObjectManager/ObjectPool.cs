/*
 * Caches loaded textures by name, up to a fixed count. On a hit it returns the stored ObjectBase's
 * resource. On a miss it builds a new ObjectBase bound to this pool, loads from path plus name,
 * and records the name in both the dictionary and the queue if room remains. The queue only counts
 * and deduplicates pooled names; nothing here dequeues from it, and only Clear empties it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObjectManager
{
    public class ObjectPool
    {
        Dictionary<string, ObjectBase> _pool;
        Queue<string> _que;
        int MAX_COUT;

        public ObjectPool(int iMaxCount)
        {
            MAX_COUT = iMaxCount;
            _pool = new Dictionary<string, ObjectBase>();
            _que = new Queue<string>();
        }

        public bool IsKey(string strName)
        {            
            if (_pool.ContainsKey(strName))
            {
                return true;
            }
            return false;
        }

        public object LoadTexture(string strPath, string strName, TextureFormat tf)
        {
            try
            {
                // A missing name makes the indexer throw, and the empty catch turns that into a
                // miss that falls through to a fresh load.
                return _pool[strName].resource;
            }
            catch (Exception)
            {
            }

            ObjectBase ob = new ObjectBase(this);
            object dest = ob.LoadTexture(strPath + strName, tf);

            // Only non-null results are pooled, and only while fewer than MAX_COUT names are
            // queued, so with MAX_COUT 0 nothing is ever pooled.
            if ((dest != null) && (MAX_COUT > _que.Count))
            {
                if (!_que.Contains(strName))
                {
                    _pool[strName] = ob;
                    _que.Enqueue(strName);
                }
            }

            return dest;
        }

        public bool AsyncLoadTexture(GameObject go, string strPath, string strName, TextureFormat tf, AsyncObjectCall asyncUserCallBack)
        {
            try
            {
                // On a hit the callback runs synchronously with the cached resource. An exception
                // thrown by the callback itself also lands in the catch and leads to a fresh load.
                asyncUserCallBack(go, _pool[strName].resource);
                return true;
            }
            catch (Exception e)
            {
                Debug2.Log(e);
            }

            ObjectBase ob = new ObjectBase(this);
            bool dest = ob.AsyncLoadTexture(go, strPath + strName, tf, asyncUserCallBack);
            if (dest)
            {
                // Pooling also needs T3Tools.GetFreeMemory to report at least 50000000. The entry
                // is stored as soon as the asynchronous load has been started.
                if ((MAX_COUT > _que.Count) && (50000000 <= T3Tools.GetFreeMemory()))
                {
                    if (!_que.Contains(strName))
                    {
                        _pool[strName] = ob;
                        _que.Enqueue(strName);
                    }
                }
            }

            return dest;
        }

        public void Unload(string resourcename)
        {
            // Removes only the dictionary entry. The name stays in _que, so it still counts toward
            // MAX_COUT, and the Contains check keeps that name from being pooled again until
            // Clear.
            _pool.Remove(resourcename);
        }

        public void Clear()
        {
            _pool.Clear();
            _que.Clear();
        }
    }
}
