/*
 * Wraps one Lua state as a lazily created singleton. Instance builds it and runs Init, which
 * creates the state with an error handler, registers the print functions and four typed variables,
 * then runs a fixed list of scripts from Resources. More scripts come from asset bundles in
 * persistentDataPath through two coroutines, each guarded by its own flag, so each runs once until
 * LoadLuaFromExternal clears the flags and restarts both. The static getters read script globals
 * and table entries through lua_getvar on Instance, so the first call to any of them builds and
 * loads the state.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

//언어 : 루아
//설명 : 사용자정의적인 시나리오 코드를 루아로 작성하여 프로그램의 변경없이 삽입시간 및 패치시간을 최소화

public class T3Lua
{
    //루아엔진 포인터(스테이트)
    private Lua m_lua = null;

    /// <summary>
    /// Set by InstallAssetBundleLua after fcmm.lua has run; while it is true that coroutine does
    /// nothing.
    /// </summary>
    public bool _bLoadLua = false;
    /// <summary>
    /// Set only after item.lua has run and AMiscGame.InstallItemList has been called.
    /// </summary>
    public bool _bLoadItem = false;

    static T3Lua instance = null;

    T3Lua()
    {
    }

    public static T3Lua Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T3Lua();
                instance.Init();
            }
            return instance;
        }
    }

    //초기화
    public void Init()
    {
        //루아 초기화
        m_lua = new Lua("Gl", new LuaErrorReport(LuaError));

        //메소드 및 변수 객체를 등록
        InitLua();

        //스크립트 로드
        LoadLua();
    }

    public void LuaError(string errorstring)
    {
        // Script errors reported by the state are passed to BaseScene.Toast with a duration
        // argument of 10 instead of being thrown.
        BaseScene.Toast(errorstring, 10f);
    }

    //설치
    public void Install()
    {
    }

    //루아 인터페이스를 반환
    public Lua GetInterface()
    {
        return m_lua;
    }

    //프린트하기
    private void InitLua()
    {
        // Both spellings map to the same Print method, so scripts can call either one.
        m_lua.RegisterVoidFunction("Print", new Lua.VoidCall<byte[]>(Print));
        m_lua.RegisterVoidFunction("print", new Lua.VoidCall<byte[]>(Print));

        //변수 등록
        m_lua.RegisterVariable("_AiManager", (AiManager)null);
        // The casts only choose the type argument of RegisterVariable, and the value passed is
        // null each time. Release unregisters the same four names.
        m_lua.RegisterVariable("_FcmCallback", (FcmCallback)null);
        m_lua.RegisterVariable("_Aes", (DrmCrypto.Aes)null);
        m_lua.RegisterVariable("_AMisc", (AMisc)null);
    }

    public void Release()
    {
        // Does nothing if Init never created the state; otherwise it undoes InitLua's
        // registrations and closes the state.
        if (m_lua == null)
            return;

        m_lua.UnregisterVariable("_Aes");
        m_lua.UnregisterVariable("_FcmCallback");
        m_lua.UnregisterVariable("_AiManager");
        m_lua.UnregisterVariable("_AMisc");
        m_lua.UnregisterFunction("print");
        m_lua.UnregisterFunction("Print");
        m_lua.lua_close();
    }

    //lua script load
    private void LoadLua()
    {
        // Scripts run in array order in the same state, so a later script can use globals defined
        // by an earlier one.
        string[] files = new string[] { "a", "a1", "text", "MatchAi", "DrmCrypto" };

        for (int i = 0; i < files.Length; i++)
        {
            // Resources.Load takes a path without the file extension, so each asset has ".lua" as
            // part of its name. A missing asset gives null, and the .bytes access then throws out
            // of Init.
            TextAsset textAsset_ = (TextAsset)Resources.Load(string.Format("Lua/{0}.lua", files[i]));
            m_lua.lua_dobuffer(textAsset_.bytes, textAsset_.name); // 메모리에서 읽기
        }
    }

    public IEnumerator InstallAssetBundleLua()
    {
        if (_bLoadLua == false)
        {
            // Builds a file URL to lua1.<platform>.unity3d in persistentDataPath, with the
            // platform part taken from AMisc.GetPlatformName.
            string szURL = string.Format("file:///{0}/lua1.{1}.unity3d", UnityEngine.Application.persistentDataPath, AMisc.GetPlatformName());
            WWW wwwAsset = new WWW(szURL);
            while (!wwwAsset.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            TextAsset textAsset_ = (TextAsset)wwwAsset.assetBundle.Load("fcmm.lua");
            m_lua.lua_dobuffer(textAsset_.bytes, "fcmm"); // 메모리에서 읽기

            // The script runs before this line because Unload(true) also destroys the TextAsset
            // that was loaded from the bundle.
            wwwAsset.assetBundle.Unload(true);
            // The flag is set only when every step above succeeded, so an exception leaves it
            // false and a later run tries again.
            _bLoadLua = true;
        }
    }

    public IEnumerator InstallAssetBundleLuaItem()
    {
        if (_bLoadItem == false)
        {
            string szURL = string.Format("file:///{0}/item.{1}.unity3d", UnityEngine.Application.persistentDataPath, AMisc.GetPlatformName());
            WWW wwwAsset = new WWW(szURL);
            while (!wwwAsset.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            TextAsset textAsset_ = (TextAsset)wwwAsset.assetBundle.Load("item.lua");
            m_lua.lua_dobuffer(textAsset_.bytes, "item"); // 메모리에서 읽기
            wwwAsset.assetBundle.Unload(true);

            // Reads the Item_count global set by item.lua and logs some fields of any Item row
            // whose field at index 0 equals 34028.
            int iCount = T3Lua.GetInt("Item_count");

            for (int i = 0; i < iCount; i++)
            {
                if (T3Lua.GetInt("Item", i, 0) == 34028)
                {
                    Debug2.Log("T3Lua _iSellType: " + T3Lua.GetInt("Item", i, 4) + " inappphuchis: " + T3Lua.GetString("Item", i, 13) + " bLoadItem: " + T3Lua.Instance._bLoadItem);
                }
            }
            // Runs only after item.lua has executed, so the item list is built from the freshly
            // loaded script data.
            AMiscGame.InstallItemList();
            _bLoadItem = true;
        }
    }

    public void LoadLuaFromExternal()
    {
        // Clearing both flags makes the coroutines reload even if they ran before. Both start
        // together on SRoot._this, and neither waits for the other.
        _bLoadLua = false;
        _bLoadItem = false;
        SRoot._this.StartCoroutine(InstallAssetBundleLua());
        SRoot._this.StartCoroutine(InstallAssetBundleLuaItem());
    }

    public void Print(byte[] abyData)
    {
        // Decodes the bytes passed from Lua with code page 949 before logging; the static print
        // below does the same.
        string str = Encoding.GetEncoding(949).GetString(abyData);
        Debug2.Log(str);
    }

    public static void print(byte[] abyData)
    {
        string str = Encoding.GetEncoding(949).GetString(abyData);
        Debug2.Log(str);
    }

    /// <summary>
    /// The caller's Ret is passed by ref and receives the looked-up value. These GetData overloads
    /// add no error handling.
    /// </summary>
    public static void GetData<T>(string strVarName, ref T Ret)
    {
        Instance.GetInterface().lua_getvar<T>(strVarName, ref Ret);
    }

    public static void GetData<T>(string strTableName, string strVarName, ref T Ret)
    {
        Instance.GetInterface().lua_getvar<string, T>(strTableName, strVarName, ref Ret);
    }

    public static void GetData<T>(string strTable, int iIdx, ref T Ret)
    {
        Instance.GetInterface().lua_getvar<int, T>(strTable, iIdx, ref Ret);
    }

    public static void GetData<T>(string strTable, int iIdx1, int iIdx2, ref T Ret)
    {
        Instance.GetInterface().lua_getvar<int, int, T>(strTable, iIdx1, iIdx2, ref Ret);
    }

    /// <summary>
    /// Only this GetInt overload catches lookup errors, logging them and returning 0; the indexed
    /// GetInt, GetShort, GetFloat, GetByte and GetDouble overloads let exceptions propagate.
    /// </summary>
    public static int GetInt(string strTable)
    {
        try
        {
            int Ret = 0;
            Instance.GetInterface().lua_getvar<int>(strTable, ref Ret);
            return Ret;
        }
        catch (Exception e)
        {
            Debug2.Log(strTable + " -- " + e.ToString());
        }
        return 0;
    }

    public static int GetInt(string strTable, int iIdx1)
    {
        int Ret = 0;
        Instance.GetInterface().lua_getvar<int, int>(strTable, iIdx1, ref Ret);
        return Ret;
    }

    /// <summary>
    /// Each extra int is one more index passed to lua_getvar, as in GetInt("Item", i, 4).
    /// </summary>
    public static int GetInt(string strTable, int iIdx1, int iIdx2)
    {
        int Ret = 0;
        Instance.GetInterface().lua_getvar<int, int, int>(strTable, iIdx1, iIdx2, ref Ret);
        return Ret;
    }

    public static int GetInt(string strTable, int iIdx1, int iIdx2, int iIdx3)
    {
        int Ret = 0;
        Instance.GetInterface().lua_getvar<int, int, int, int>(strTable, iIdx1, iIdx2, iIdx3, ref Ret);
        return Ret;
    }

    public static short GetShort(string strTable, int iIdx1)
    {
        short Ret = 0;
        Instance.GetInterface().lua_getvar<int, short>(strTable, iIdx1, ref Ret);
        return Ret;
    }

    public static short GetShort(string strTable, int iIdx1, int iIdx2)
    {
        short Ret = 0;
        Instance.GetInterface().lua_getvar<int, int, short>(strTable, iIdx1, iIdx2, ref Ret);
        return Ret;
    }

    public static float GetFloat(string strTable, int iIdx1, int iIdx2)
    {
        float Ret = 0;
        Instance.GetInterface().lua_getvar<int, int, float>(strTable, iIdx1, iIdx2, ref Ret);
        return Ret;
    }
    public static byte GetByte(string strTable, int iIdx1)
    {
        byte Ret = 0;
        Instance.GetInterface().lua_getvar<int, byte>(strTable, iIdx1, ref Ret);
        return Ret;
    }

    public static double GetDouble(string strTable, int iIdx1, int iIdx2)
    {
        double Ret = 0;
        Instance.GetInterface().lua_getvar<int, int, double>(strTable, iIdx1, iIdx2, ref Ret);
        return Ret;
    }

    /// <summary>
    /// Returns null after logging when the lookup throws. The GetString overloads rely on that null
    /// making ASCII decoding throw, so they return an empty string.
    /// </summary>
    public static byte[] GetByteArray(string strTable, int iIdx1)
    {
        try
        {
            byte[] Ret = null;
            Instance.GetInterface().lua_getvar<int, byte[]>(strTable, iIdx1, ref Ret);
            return Ret;
        }
        catch (Exception e)
        {
            Debug2.Log(strTable + " -- " + iIdx1 + " -- " + e.ToString());
            return null;
        }
    }

    public static byte[] GetByteArray(string strTable, int iIdx1, int iIdx2)
    {
        try
        {
            byte[] Ret = null;
            Instance.GetInterface().lua_getvar<int, int, byte[]>(strTable, iIdx1, iIdx2, ref Ret);
            return Ret;
        }
        catch (Exception e)
        {
            Debug2.Log(strTable + " -- " + iIdx1 + " -- " + e.ToString());
            return null;
        }
    }
    public static string GetLuaString(byte[] abyData)
    {
        try
        {
            // ASCII decoding turns each byte above 127 into '?', and a null array throws here and
            // yields an empty string.
            return System.Text.Encoding.ASCII.GetString(abyData);
        }
        catch (Exception e)
        {
            Debug2.Log(e.ToString());
        }
        return string.Empty;
    }

    public static string GetString(string strTable, params object[] aIdx)
    {
        // With extra arguments only the first is used, and it must be a boxed int or the cast
        // throws outside the try. Calls with one or two int indices bind to the typed overloads
        // below, so this body mostly serves the no-index case of reading a global as bytes.
        if (0 < aIdx.Length)
            return GetString(strTable, (int)aIdx[0]);
        try
        {
            byte[] Ret = null;
            Instance.GetInterface().lua_getvar<byte[]>(strTable, ref Ret);
            return System.Text.Encoding.ASCII.GetString(Ret);
        }
        catch (Exception e)
        {
            Debug2.Log(strTable + " -- " + e.ToString());
        }
        return string.Empty;
    }

    public static string GetString(string strTable, int iIdx1)
    {
        try
        {
            byte[] Ret = GetByteArray(strTable, iIdx1);
            return System.Text.Encoding.ASCII.GetString(Ret);
        }
        catch (Exception e)
        {
            Debug2.Log(strTable + " -- " + iIdx1 + " -- " + e.ToString());
        }
        return string.Empty;
    }

    public static string GetString(string strTable, int iIdx1, int iIdx2)
    {
        try
        {
            byte[] Ret = GetByteArray(strTable, iIdx1, iIdx2);
            return System.Text.Encoding.ASCII.GetString(Ret);
        }
        catch (Exception e)
        {
            Debug2.Log(strTable + " -- " + iIdx1 + " -- " + e.ToString());
        }
        return string.Empty;
    }

    public static string GetString(string strTableName, string strVarName, int iIdx1, int iIdx2)
    {
        try
        {
            byte[] Ret = null;
            // Looks up a named variable inside the table, then two indices, and decodes the bytes
            // as ASCII like the other overloads.
            Instance.GetInterface().lua_getvar<string, int, int, byte[]>(strTableName, strVarName, iIdx1, iIdx2, ref Ret);
            return System.Text.Encoding.ASCII.GetString(Ret);
        }
        catch (Exception e)
        {
            Debug2.Log(strTableName + "  " + strVarName + " -- " + iIdx1 + " -- " + e.ToString());
        }
        return string.Empty;
    }
}
