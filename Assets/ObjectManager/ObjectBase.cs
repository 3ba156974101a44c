/*
 * Loads an image file from disk into a Texture2D, either synchronously with LoadTexture or through
 * FileStream.BeginRead with AsyncLoadTexture. The async path keeps its file handle, buffer,
 * format, target GameObject and callback in fields, so each ObjectBase carries one async load at a
 * time. When the read completes, EndWriteCallback decodes the bytes and releases the file and
 * buffer. It then hands the GameObject and texture to the caller's callback or, if there is no
 * callback, calls Unload on the owning ObjectPool with the resource name.
 */
using System;
using System.IO;
using UnityEngine;

namespace ObjectManager
{
    public class ObjectBase
    {
        private ObjectPool  m_objectPool;
        private string      m_name;
        private byte[]      m_contents;
        private object      m_resource;
        private GameObject  m_gameobject;
        private FileStream  m_file;
        private TextureFormat  m_tf;
        private AsyncObjectCall m_asyncUserCallBack;

        public ObjectBase(ObjectPool objectPool)
        {
            m_objectPool = objectPool;
        }

        public string name
        {
            get
            {
                return m_name;
            }
        }

        public object resource
        {
            get
            {
                return m_resource;
            }
        }

        public GameObject gameobject
        {
            get
            {
                return m_gameobject;
            }
        }

        /// <summary>
        /// Returns the texture, or null when the file cannot be read or LoadImage rejects the
        /// bytes; exceptions are logged, not thrown, and on failure m_resource keeps its earlier
        /// value.
        /// </summary>
        public object LoadTexture(string resourcename, TextureFormat tf)
        {
            m_name = resourcename;
            try
            {
                byte[] contents;
                using (FileStream file = File.Open(resourcename, FileMode.Open, FileAccess.Read))
                {
                    contents = new byte[file.Length];
                    file.Read(contents, 0, (int)file.Length);
                }
             
                // The 1x1 size is only a starting point, because LoadImage resizes the texture to
                // the decoded image.
                Texture2D texture = new Texture2D(1, 1, tf, false);

                texture.wrapMode = TextureWrapMode.Clamp;
                if (texture.LoadImage(contents))
                {
                    m_resource = texture;
                    return texture;
                }
            }
            catch (Exception e)
            {
                Debug2.Log("LoadTexture Exception" + e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Returns true once the read has started and false if opening the file or starting the
        /// read throws; the texture arrives later through the callback.
        /// </summary>
        public bool AsyncLoadTexture(GameObject go, string resourcename, TextureFormat tf, AsyncObjectCall asyncUserCallBack)
        {
            m_name = resourcename;
            try
            {
                m_asyncUserCallBack = asyncUserCallBack;
                m_tf = tf;
                m_gameobject = go;

                // FileShare.Read lets other readers open the same file while this handle stays
                // open until EndWriteCallback closes it.
                m_file = File.Open(resourcename, FileMode.Open, FileAccess.Read, FileShare.Read);

                m_contents = new byte[m_file.Length];
                m_file.BeginRead(m_contents, 0, (int)m_file.Length, new AsyncCallback(EndWriteCallback), this);

                return true;
            }
            catch (Exception e)
            {
                Debug2.Log("AsyncLoadTexture Exception" + e.ToString());
            }
            return false;
        }

        private void EndWriteCallback(IAsyncResult asyncResult)
        {
            m_file.EndRead(asyncResult);
            
            Texture2D texture = new Texture2D(2, 2, m_tf, false);

            texture.wrapMode = TextureWrapMode.Clamp;
            if (texture.LoadImage(m_contents))
            {
                m_resource = texture;
            }
            else
            {
                m_resource = null;
            }

            m_contents = null;
            m_file.Close();
            m_file = null;

            // m_resource is null here when decoding failed, and the user callback receives that
            // null.
            if (m_asyncUserCallBack != null)
            {
                m_asyncUserCallBack(m_gameobject, m_resource);
            }
            else if (m_objectPool != null)
            {
                m_objectPool.Unload(m_name);
            }
        }
    }
}
