using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Net;		// DNS
using System.Net.Sockets;	//  doamin-ip
using UnityEngine;

public class AMisc
{
    static Texture2D          _texPhotoB;
    static Texture2D          _texPhotoS;
	
	static ASCIIEncoding	_encodingAscii = new ASCIIEncoding();

	public static Dictionary<int,int> _dicProgress = new Dictionary<int, int>();
    static T3Loading          _scrLoading = null;

    static public List<string> _listBackStack = new List<string>();

    static public AsyncOperation _syncScene = null;

    static public bool IsEditor
    {
        get
        {
#if UNITY_EDITOR
            return true;
#else
            return false;
#endif
        }
    }
	
	static public bool IsIPhone
	{
		get{
#if UNITY_IPHONE
			return true;
#else
			return false;
#endif
	    }
	}

	static public bool IsAndroid
	{
		get{
#if UNITY_ANDROID
			return true;
#else
			return false;
#endif
		}
	}

    static public bool GetIsNetworkAvailable()
    {
        if(Application.internetReachability==NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

    public static void GetHostIP( ref string host, ref BaseSock.eIPType ipType )
    {
		Debug2.Log( "URL Process : "+host );
        IPHostEntry hostEntry = Dns.GetHostEntry(host);
        for(int i=0; i<hostEntry.AddressList.Length; i++)
        {
            IPAddress ipaddress = hostEntry.AddressList[i];
            if( ipaddress.AddressFamily== AddressFamily.InterNetworkV6 ) 
            {
                host = ipaddress.ToString();
                ipType = BaseSock.eIPType.IPv6;
                Debug2.Log( "ip : "+host );
                Debug2.Log( "type : "+ipType );
                return;
            }
            else
            {
                host = ipaddress.ToString();
                ipType = BaseSock.eIPType.IPv4;
            }
        }
        Debug2.Log( "ip : "+host );
        Debug2.Log( "type : "+ipType );
    }

    public static string GetPlatformName()
    {
#if UNITY_ANDROID		
		string name = "android";
#elif UNITY_IPHONE
		string name = "ios";
#else
		string name = "android";
#endif
        return name;
    }

	public static Texture2D TextureBlt(string strImgPath, int iX, int iY, int iWidth, int iHeight )
	{
		Texture2D textureIcon = (Texture2D)Resources.Load( strImgPath );
		Color[] colorBuffer = textureIcon.GetPixels( iX, iY, iWidth, iHeight );
		Texture2D textureCombine = new Texture2D( iWidth, iHeight );
		textureCombine.SetPixels( colorBuffer );
		textureCombine.Apply();
		return textureCombine;
	}

    public static string ConvertPwd( string strPWD )
    {
        string strConvert = string.Empty;
        for( int i=0; i<strPWD.Length; i++ )
        {
            strConvert += "*";
        }
        return strConvert;
    }

    static public byte[] StringToByte(string str)
    {
		byte[] strBytes = _encodingAscii.GetBytes (str);
		return strBytes;
    }

    public static byte[] GetBytes( string str )
    {
		byte[] bytes = new byte[ str.Length*2 ];
		System.Buffer.BlockCopy( str.ToCharArray(), 0, bytes, 0, bytes.Length );
		return bytes;
	
    }
	
    public static string GetString( byte[] bytes )
    {
		char[] chars = new char[ bytes.Length/2 ];
		System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
		return new string(chars);
    }
	
    public static string GetString( byte[] bytes, int iLength )
    {
		char[] chars = new char[ bytes.Length/2 ];
		System.Buffer.BlockCopy(bytes, 0, chars, 0, iLength);
		return new string(chars);
    }

	public static Vector3 NewVector3(float x, float y, float z)
	{
		return new Vector3(x, y, z);
	}

	public static T[] StringSplit<T>(string str)
	{
		string [] lists = str.Split(',');
		T[] preconditions = new T[lists.Length];
		return preconditions;
	}
	
    public static void Progress( bool bRun=false, bool bReconnect=true, int iPair=-1 )
    {
        if( null == _scrLoading )
        {
            GameObject goRes = (GameObject)Resources.Load ("Prefab/Progress/Loading");
            GameObject goInstance = (GameObject)GameObject.Instantiate (goRes);
            _scrLoading = goInstance.GetComponent<T3Loading>();
            _scrLoading.name = "Loading";
        }

        if( true==bRun )
        {
            if( -1 != iPair )
            {
                _dicProgress.Add( iPair, iPair );
            }
            T3Loading.SetVisible( bRun, bReconnect );
        }
        else
        {
            if( 0<_dicProgress.Count )
            {
                if( true == _dicProgress.ContainsKey( iPair ) )
                {
                    _dicProgress.Remove( iPair );
                }
                else
                {
                    return;
                }
            }
            T3Loading.SetVisible( bRun, bReconnect );
        }
    }

    public static void RemoveFile( string strPath, string strFile )
    {
        TextReader tr = null;
        string strLine = null;
        string strTotal = strPath + strFile;
        if( System.IO.File.Exists( strTotal ) == true )
        {
            try
            {
                tr = new StreamReader( strTotal );
                while(true)
                {
                    strLine = tr.ReadLine();
                    if (strLine == null)
                    {
                        break;
                    }
                    string strFileDir = strPath + strLine;
                    if (true == System.IO.File.Exists(strFileDir))
                    {
                        System.IO.File.Delete(strFileDir);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (tr != null)
                    tr.Close();
            }
        }
        System.IO.File.Delete( strTotal );
    }

    public static Vector2 PolarOffset( Vector2 vec2Origin, float fDistance, float fAngle )
    {
	    float x = vec2Origin.x + fDistance * Mathf.Sin(fAngle);
		float y = vec2Origin.y + fDistance * Mathf.Cos(fAngle);
		return new Vector2(x, y);
    }
    
    public static Vector3 PolarOffset( Vector3 vec3Origin, float fDistance, float fAngle )
    {
	    float x = vec3Origin.x + fDistance * Mathf.Sin(fAngle);
		float y = vec3Origin.y + fDistance * Mathf.Cos(fAngle);
		float z = vec3Origin.z;
		return new Vector3(x, y, z);
    }

    public static void PolarOffsetFor3D( ref Vector3 vec3Origin, float fDistance, float fAngle )
    {
	    float x = vec3Origin.x + fDistance * Mathf.Sin(fAngle);
		float y = vec3Origin.y;
		float z = vec3Origin.z + fDistance * Mathf.Cos(fAngle);
		vec3Origin.Set( x, y, z );
    }
    
    public static bool IsIntersectCircleCircle( GameObject go1, GameObject go2, float fRadius )
	{
	    float fDistance = Vector2.Distance( go1.transform.position, go2.transform.position );
		return (fDistance<=fRadius?true:false);
	}

    //http://mathworld.wolfram.com/Circle-LineIntersection.html
    //http://csharphelper.com/blog/2015/08/find-the-intersection-of-a-circle-and-a-line-segment-in-c/
    //ray-sphere 충돌 처리 방식 사용;
    //http://www.lighthouse3d.com/tutorials/maths/ray-sphere-intersection/
	public static bool IsIntersectLineCircle( Vector2 vec2Circle, float fRadius, Vector2 vec2LineFrom, Vector2 vec2LineTo )
	{
		float a, b, c;
		Vector2 toSphere = vec2Circle - vec2LineFrom;
		Vector2 direction = vec2LineTo - vec2LineFrom;
		
		a = Vector2.Dot( direction, direction );
		b = Vector2.Dot( toSphere, direction );

		float distToProj = b / a;
		if( 0.0f > distToProj )
		{
			distToProj = 0.0f;
		}
		else if( 1.0f < distToProj )
		{
			distToProj = 1.0f;
		}
		
		Vector2 proj = direction * distToProj + vec2LineFrom;
		Vector2 closestVector = proj - vec2Circle;

		c = Vector2.Dot( closestVector, closestVector );

		return (c<=fRadius*fRadius?true:false);
    }

    public static AMisc.STFontLineInfo GetWidthExSpriteFont( exSpriteFont font )
    {
        AMisc.STFontLineInfo stFontInfo = new AMisc.STFontLineInfo();

        stFontInfo.iLines = 1;

        int iTempWidth = 0;
        foreach (int codePoint in font.text.ToCharArray())
        {
            exBitmapFont.CharInfo info = font.fontInfo.GetCharInfo( codePoint );
            if( null != info )
            {
                iTempWidth += info.xadvance;
            }
            else
            {
                stFontInfo.iMaxWidth = Math.Max( stFontInfo.iMaxWidth, iTempWidth );
                iTempWidth = 0;
                ++stFontInfo.iLines;
            }
        }
        stFontInfo.iMaxWidth = Math.Max( stFontInfo.iMaxWidth, iTempWidth );
        stFontInfo.iHeight = font.fontInfo.lineHeight;

		return stFontInfo;
	}

    public static void SendMessage( string strScene, string strFunction, int iDontRequireReceiver )
    {
        SendMessageOptions iOption = SendMessageOptions.RequireReceiver;
        if( 1 == iDontRequireReceiver )
        {
            iOption = SendMessageOptions.DontRequireReceiver;
        }
        GameObject goReceive = GameObject.Find(strScene);
        goReceive.SendMessage( strFunction, iOption );
    }
    
    public static string MakeNextLine( exSpriteFont font, int iWidth )
    {
        string strReturn = string.Empty;

        int iTempWidth = 0;
        int iSeek = 0;

        char[] chWord = font.text.ToCharArray();
        char[] chTemp = new char[font.text.ToCharArray().Length+1];

        for( int i=0; i<chWord.Length; i++ )
        {
            int code = chWord[i];
            exBitmapFont.CharInfo info = font.fontInfo.GetCharInfo( code );
            if( null != info )
            {
                iTempWidth += info.xadvance;
            }
            else
            {
                chTemp[i-iSeek] = chWord[i];
                iTempWidth = 0;
                if( i==chWord.Length-1 )
                {
                    strReturn += new string( chTemp, 0, i-iSeek+1 );
                }
                continue; 
            }
            
            if( iWidth<iTempWidth )
            {
                chTemp[i-iSeek] = '\n';
                strReturn += new string( chTemp, 0, i-iSeek+1 );
                Array.Clear( chTemp, 0, chTemp.Length );                    
                iSeek = i;
                --i;
                iTempWidth = 0;
            }
            else
            {
                chTemp[i-iSeek] = chWord[i];
                if( i==chWord.Length-1 )
                {
                    strReturn += new string( chTemp, 0, i-iSeek+1 );
                    Array.Clear( chTemp, 0, chTemp.Length );                    
                    iTempWidth = 0;
                    chTemp[i] = '\0';
                }
            }
        }
        return strReturn;
    }

    public static void SetEnable( string strObjName, bool bEnable )
    {
	    GameObject go = GameObject.Find(strObjName);
        exSprite spr = go.GetComponent<exSprite>();
        spr.enabled = bEnable;
    }
    
    public static void SetButtonEnable( string strObjName, bool bEnable )
    {
        GameObject go = GameObject.Find(strObjName);
        SetButtonEnable( go, bEnable );
    }

    public static void SetButtonEnable( GameObject go, bool bEnable )
    {
        T3BaseButton spr = go.GetComponent<T3BaseButton>();
        spr.SetEnable( bEnable );
    }

    public static void SetActivity( string strGo, bool bActivity )
	{
	    GameObject go = GameObject.Find(strGo);
	    SetActivity( go, bActivity );
	}
	
    public static void SetActivity( GameObject go, bool bActivity )
	{
        go.SetActive( bActivity );
	}
	
	public static exSpriteBase SetVisible( string strObjName, bool visible )
	{    
	    GameObject go = GameObject.Find(strObjName);
		if( null==go )
		{
		    return null;
		}

        exSpriteBase spriteBase = go.GetComponent<exSpriteBase>();
		return SetVisibleEx( spriteBase, visible );
	}

    public static exSpriteBase SetVisibleEx( exSpriteBase go, bool visible )
    {
        // is there any childs having collider
        exSpriteBase[] spriteBase = go.GetComponentsInChildren<exSpriteBase>();
        for( int i=0; i<spriteBase.Length; ++i )
        {
            spriteBase[i].enabled = visible;
            BoxCollider collider = spriteBase[i].GetComponent<BoxCollider>();
            if( null != collider )
            {
	            collider.enabled = visible;
            }

            T3BaseTouchListener listener = spriteBase[i].GetComponent<T3BaseTouchListener>();
            if( null != listener )
            {
                listener.enabled = visible;
            }
        }
            
        // collider
        BoxCollider col2 = go.GetComponent<BoxCollider>();
        if( null != col2 )
        {
	        col2.enabled = visible;
        }

        T3BaseTouchListener lis = go.GetComponent<T3BaseTouchListener>();
        if( null != lis )
        {
            lis.enabled = visible;
        }

		// sprite
        go.enabled = visible;

        // mesh renderer
		if( null != go.GetComponent<exSprite>() && go.GetComponent<exSprite>().useAtlas )
		{
			go.renderer.enabled = visible;
		}

		return go;
    }

    public static void SetVisibleGo( GameObject go, bool visible )
    {
        // is there any childs having collider
        for( int i=0; i<go.transform.childCount; ++i )
        {
            exSpriteBase spriteBase = go.transform.GetChild(i).GetComponent<exSpriteBase>();
            if( null == spriteBase )
            {
                continue;
            }

            spriteBase.enabled = visible;
            BoxCollider collider = spriteBase.GetComponent<BoxCollider>();
            if( null != collider )
            {
                collider.enabled = visible;
            }

            T3BaseTouchListener listener = spriteBase.GetComponent<T3BaseTouchListener>();
            if( null != listener )
            {
                listener.enabled = visible;
            }
        }
            
        // collider
        exSpriteBase exBase = go.transform.GetComponent<exSpriteBase>();
        exBase.enabled = visible;
        BoxCollider col2 = go.GetComponent<BoxCollider>();
        if( null != col2 )
        {
	        col2.enabled = visible;
        }

        T3BaseTouchListener lis = go.GetComponent<T3BaseTouchListener>();
        if( null != lis )
        {
            lis.enabled = visible;
        }
    }

    public static void SetVisibleSub( GameObject go, string strObjName, bool bVisible )
    {
        GameObject child = GetChild( go, strObjName );
        SetVisibleGo( child, bVisible );
    }

    public static void SetCollider( string strObjName, bool bColloder )
    {
        GameObject go = GameObject.Find( strObjName );
        SetCollider( go, bColloder );
    }

    public static void SetCollider( GameObject go, bool bColloder )
    {
	    BoxCollider col = go.gameObject.GetComponent<BoxCollider>();
        if( null != col )
        {
	        col.enabled = bColloder;
        }
    }

    public static void SetCollider( GameObject go, string strObjName, bool bColloder )
    {
        GameObject child = GetChild( go, strObjName );
        SetCollider( child, bColloder );
    }

    // including children ( recursive )
    public static void SetColliderChilds( string strObjName, bool bColloder )
    {
        GameObject go = GameObject.Find( strObjName );
        SetColliderChilds( go, bColloder );
    }

    // including children ( recursive )
    public static void SetColliderChilds( GameObject go, string strObjName, bool bColloder )
    {
        GameObject child = GetChild( go, strObjName );
        SetColliderChilds( child, bColloder );
    }

    public static void SetColliderChilds( GameObject go, bool bColloder )
    {
        exSpriteBase[] exSprites = go.gameObject.GetComponentsInChildren<exSpriteBase>();
        for( int i=0;i<exSprites.Length;++i )
        {
            BoxCollider col = exSprites[i].GetComponent<BoxCollider>();
            if( null != col )
            {
                col.enabled = bColloder;
            }
        }

        // collider
        BoxCollider col2 = go.GetComponent<BoxCollider>();
        if( null != col2 )
        {
            col2.enabled = bColloder;
        }
   }

    public static void SetVisibleLineRenderer(GameObject go, bool visible)
    {
        LineRenderer[] lineRenderers = go.GetComponentsInChildren<LineRenderer>();

        for(int i = 0; i < lineRenderers.Length; i++)
            lineRenderers[i].enabled = visible;
    }

    public static GameObject GetChild( GameObject go, string strName )
    {
        for(int i=0;i<go.transform.childCount;++i)
        {
            Transform tr = go.transform.GetChild(i);
            if( tr.name.CompareTo(strName)==0 )
            {
                return tr.gameObject;
            }
        }
        return null;
    }

    public static exSpriteBase GetChildEx( GameObject go, string strName )
    {
        exSpriteBase[] base2d = go.GetComponentsInChildren<exSpriteBase>();

        for(int i=0;i<base2d.Length;++i)
        {
            if( base2d[i].name.CompareTo(strName)==0 )
            {
                return base2d[i];
            }
        }
        return null;
    }

    public static void DestroyChildExSprite( string strName )
    {
        GameObject go = GameObject.Find( strName );
		DestroyChildExSprite( go );
    }

    public static void DestroyChildExSprite( GameObject go )
    {
        exSprite[] base2d = go.GetComponentsInChildren<exSprite>();

        for(int i=0;i<base2d.Length;++i)
        {
            if( go != base2d[i].gameObject )
            {
                UnityEngine.Object.Destroy( base2d[i].gameObject );
            }
        }
    }

    public static void Destroy( string strName )
    {
	    GameObject go = GameObject.Find(strName);
        if( null != go )
        {
            GameObject.DestroyImmediate( go );
        }
    }

    public static void DestroyChild( string strName )
    {
	    GameObject go = GameObject.Find(strName);
		if( null != go )
		{
			DestroyChild(go);
		}
    }

	public static void DestroyChild( GameObject go )
	{
		Transform[] child = go.GetComponentsInChildren<Transform>();
		for(int i=0;i<child.Length;++i)
		{
            if( go != child[i].gameObject )
            {
                UnityEngine.Object.Destroy( child[i].gameObject );
            }
		}
	}

    public static void CheckButton( string strObjName, bool bChecked )
    {
	    GameObject go = GameObject.Find(strObjName);
        T3SpriteButton button = go.GetComponent<T3SpriteButton>();
        button.SetChecked( bChecked );
    }
    
    public static Vector3 GetParentPositionSum( string strName )
    {
	    GameObject go = GameObject.Find(strName);
	    return GetParentPositionSum( go );
	}
	
    public static Vector3 GetParentPositionSum( GameObject go )
	{
        if( null!=go.transform.parent )
            return go.transform.parent.position;
        else
            return Vector3.zero;
    }

    // create a origin object with _texture(material) you want to clip
    // because we use one material for every image, when we clip a part of image, the other part disappeared
    // therefore, we need manipulate size of mesh, just resizing.
    public static void SetClip( exSprite spriteClip, Vector2 vecObjectSize, Vector2 vecClipPercent )
    {
        if( -1 != vecObjectSize.x )
        {
            spriteClip.width = vecObjectSize.x * vecClipPercent.x * 0.01f;
        }
        if( -1 != vecObjectSize.y )
        {
            spriteClip.height = vecObjectSize.y * vecClipPercent.y * 0.01f;
        }

        // mesh
        // because we are using material, instantiated material in resources
        MeshRenderer meshRenderer = spriteClip.GetComponent<MeshRenderer>();
        meshRenderer.material.SetTextureScale( "_MainTex", new Vector2(vecClipPercent.x*0.01f,vecClipPercent.y*0.01f) );
        
        spriteClip.Commit();
    }

    public static void SetClip( exSprite spriteClip, Vector2 vecObjectSize, Vector2 vecClipPercent, bool bRevers )
    {
        if( -1 != vecObjectSize.x )
        {
            spriteClip.width = vecObjectSize.x * vecClipPercent.x * 0.01f;
        }
        if( -1 != vecObjectSize.y )
        {
            spriteClip.height = vecObjectSize.y * vecClipPercent.y * 0.01f;
        }

        // mesh
        // because we are using material, instantiated material in resources
        MeshRenderer meshRenderer = spriteClip.GetComponent<MeshRenderer>();
        meshRenderer.material.SetTextureScale( "_MainTex", new Vector2(vecClipPercent.x*0.01f,vecClipPercent.y*0.01f) );
        
        if( true == bRevers )
        {
            float fx = 0.0f;
            float fy = 0.0f;
            fx = (100.0f - vecClipPercent.x) * 0.01f;
            fy = (100.0f - vecClipPercent.y) * 0.01f;
            meshRenderer.material.SetTextureOffset( "_MainTex", new Vector2(fx,fy) );
        }

        spriteClip.Commit();
    }

    public static void SetClip( exSprite spriteClip, Vector2 vecObjectSize, Vector2 vecClipPercent, Vector2 vecOffestPercent )
    {
        if( -1 != vecObjectSize.x )
        {
            spriteClip.width = vecObjectSize.x * vecClipPercent.x * 0.01f;
        }
        if( -1 != vecObjectSize.y )
        {
            spriteClip.height = vecObjectSize.y * vecClipPercent.y * 0.01f;
        }

        // mesh
        // because we are using material, instantiated material in resources
        MeshRenderer meshRenderer = spriteClip.GetComponent<MeshRenderer>();
        meshRenderer.material.SetTextureScale( "_MainTex", new Vector2(vecClipPercent.x*0.01f,vecClipPercent.y*0.01f) );
        meshRenderer.material.SetTextureOffset( "_MainTex", new Vector2(vecOffestPercent.x,vecOffestPercent.y) );

        spriteClip.Commit();
    }

    public static T3DynamicFont SetTextDynamic( string strObj, string strText )
	{   
        return SetTextDynamic( GameObject.Find(strObj), strText );
	}

    public static T3DynamicFont SetTextDynamic( string strObj, string strText, Color color )
	{   
        return SetTextDynamic( GameObject.Find(strObj), strText, color );
    }

    public static T3DynamicFont SetTextDynamic( GameObject go, string strText )
	{   
	    if( null==go )
	    { 
	        return null;
		}

	    T3DynamicFont font = go.GetComponent<T3DynamicFont>();        
	    if( null != strText )
		{   
			font.text = strText.Trim();
	    }
        font.Commit();
        return font;
	}

    public static T3DynamicFont SetTextDynamic( GameObject go, string strText, Color color )
	{   
	    if( null==go )
	    { 
	        return null;
		}

	    T3DynamicFont font = go.GetComponent<T3DynamicFont>();        
		font.text = strText.Trim();
        font._Color = color;
        font.Commit();
        return font;
	}

    public static void SetTextDynamic( T3DynamicFont font, string strText )
	{   
		font.text = strText.Trim();
        font.Commit();
	}
    
    public static void SetTextDynamic( T3DynamicFont font, string strText, Color color )
	{   
		font.text = strText.Trim();
        font._Color = color;
        font.Commit();
	}


    public static exSpriteFont SetText( exSpriteFont spriteFont, string strData )
	{   
	    if( null!=spriteFont && null != strData )
	    {   
			spriteFont.text = strData.Trim();
            spriteFont.Commit();
	    }
        return spriteFont;
	}

    public static exSpriteFont SetText( exSpriteFont spriteFont, string strData, Color color )
	{   
		spriteFont.text = strData.Trim();
        spriteFont.topColor = color;
 		spriteFont.botColor = color;
        spriteFont.Commit();
        return spriteFont;
	}

    public static exSpriteFont SetText( string strObjName, string strData )
	{   
	    exSpriteFont spriteFont = GameObject.Find(strObjName).GetComponent<exSpriteFont>();
        return SetText( spriteFont, strData );
	}

    public static exSpriteFont SetText( GameObject gameObject, string strObjName, string strData )
    {
        exSpriteFont spriteFont = (exSpriteFont)GetChildEx( gameObject, strObjName );
        spriteFont.text = strData;
        spriteFont.Commit();
        return SetText( spriteFont, strData );
    }

    public static exSpriteFont SetText( string strObjName, string strData, Color color )
	{   
	    exSpriteFont spriteFont = GameObject.Find(strObjName).GetComponent<exSpriteFont>();

        spriteFont.topColor = color;
 		spriteFont.botColor = color;

        return SetText( spriteFont, strData );
	}

    public static exSpriteFont SetTextOutLine( string strObjName, string strData, Color color )
	{   
	    exSpriteFont spriteFont = GameObject.Find(strObjName).GetComponent<exSpriteFont>();
        spriteFont.outlineColor = color;
        return SetText( spriteFont, strData );
	}

    public static exSpriteFont SetText( GameObject gameObject, string strObjName, string strData, Color color )
    {
        exSpriteFont spriteFont = (exSpriteFont)GetChildEx( gameObject, strObjName );
 		spriteFont.topColor = color;
 		spriteFont.botColor = color;

        return SetText( spriteFont, strData );
    }

    public static exSpriteFont SetTextColor( GameObject gameObject, string strObjName, Color color )
    {
        exSpriteFont spriteFont = (exSpriteFont)GetChildEx( gameObject, strObjName );
 		spriteFont.topColor = color;
 		spriteFont.botColor = color;
        spriteFont.Commit();
        return spriteFont;
    }


    public static void SetScale( GameObject gameObject, string strObjName, float fScale )
    {
        exSprite spriteBase = (exSprite)GetChildEx(gameObject, strObjName);
        spriteBase.scale = new Vector2( fScale, fScale );
        spriteBase.Commit();
    }

    public static exSpriteFont SetScaleFont( string strObjName, float fScale )
    {
	    exSpriteFont font = GameObject.Find(strObjName).GetComponent<exSpriteFont>();
        return SetScaleFont( font, fScale );
	}

    public static exSpriteFont SetScaleFont( exSpriteFont font, float fScale )
    {
        font.scale = new Vector2( fScale, fScale );
        font.Commit();
        return font;
	}
	

    public static exSprite SetChangeColor( ref exSprite sprite, float fR=1.0f, float fG=1.0f, float fB=1.0f, float fA=1.0f )
	{   
	    sprite.color = new Color( sprite.color.r*fR, sprite.color.g*fG, sprite.color.b*fB, sprite.color.a*fA);
        sprite.Commit();
        return sprite;
    }
    
    public static exSprite SetChangeColor( string strObjName, float fR=1.0f, float fG=1.0f, float fB=1.0f, float fA=1.0f )
	{   
	    exSprite sprite = GameObject.Find(strObjName).GetComponent<exSprite>();
        sprite.color = new Color( sprite.color.r*fR, sprite.color.g*fG, sprite.color.b*fB, sprite.color.a*fA);
        sprite.Commit();
        return sprite;
	}

    public static exSprite SetChangeColor( GameObject gameObject, string strObjName, float fR=1.0f, float fG=1.0f, float fB=1.0f, float fA=1.0f )
	{   
	    exSprite spriteBase = (exSprite)GetChildEx( gameObject, strObjName );
        spriteBase.color = new Color( spriteBase.color.r*fR, spriteBase.color.g*fG, spriteBase.color.b*fB, spriteBase.color.a*fA );
        spriteBase.Commit();
        return spriteBase;
	}

    public static exSprite SetTransparence( string strObjName, float fTransparence=1.0f )
    {
	    exSprite sprite = GameObject.Find(strObjName).GetComponent<exSprite>();
        sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, fTransparence);
        sprite.Commit();
        return sprite;
    }

    public static void SetTransparence( exSprite sprite, float fTransparence )
    {
        sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, fTransparence);
        sprite.Commit();
    }

    public static string Check_LoadedImageName( exSprite spr, string str_Name ) 
    {
        if ( spr.useAtlas == false ) return str_Name;
        if ( str_Name.Contains("Images/")==false ) return str_Name;

        string[] strArr = str_Name.Split(new char[2] { '/', '/' });

        string str_ReceivedImageName = strArr[strArr.Length-1];

        Debug.Log( str_Name + ":Origin   " + str_ReceivedImageName + ":Parsed  " );

        return str_ReceivedImageName;
    }

    public static void CheckAndSetAtlasTexture( ref exSprite spr )
    {
        bool is_Editor = false;
        
        if ( spr.renderer.material == null ) 
        {
            Debug.LogWarning( "Material is null " + spr.name );
            return;
        }
        Texture2D imageTexture2D = (Texture2D)spr.renderer.material.mainTexture;

        if ( imageTexture2D != null ) // 존재하면 아틀라스 내부용 작은 이미지. //==null 이면 아틀라스 텍스처를 넣어준다.
        {
            return;
        }


        string strAtlasName = spr.atlas.name;

        is_Editor = false;//기본값 

        if ( MonoSingleton<AtlasTextureManager>.Instance.b_Activate == true && //아틀라스 매니저를 사용하고 
             MonoSingleton<AtlasTextureManager>.Instance.b_isReadyToLoad   )
        { 
            is_Editor = true; 
        }

        if ( is_Editor == false ) 
        {
            Texture2D loadedAtlasTexture = (Texture2D)SharedData.wwwAssetAtlas.assetBundle.Load( strAtlasName );
            if ( loadedAtlasTexture != null )
            {
                Debug.Log( loadedAtlasTexture.name + ":Texture2D loaded " );

                spr.renderer.material.mainTexture = loadedAtlasTexture;

                return;
            }
            else
            {
                Debug.LogWarning( strAtlasName + " Texture Load failed" );
            }
        }
        else
        {
            MonoSingleton<AtlasTextureManager>.Instance.CheckAndResettingAtlasTexture( spr );//이 부분 코드로 로드한 이후 내부에서 atlas 텍스처들을 매니저에 추가한다. 
        }
    }

    public static exSprite SetImage( string strPath, Texture2D texture, bool bResize=false, Vector3 vecPos=new Vector3() )
    {
        GameObject go = GameObject.Find(strPath);
        return SetImage( go, texture, bResize, vecPos );
    }

    public static exSprite SetImage( GameObject go, Texture2D texture, bool bResize=false, Vector3 vecPos=new Vector3() )
    {
        if( null==go ) return null;

        exSprite spr = go.GetComponent<exSprite>();

        if( !spr.renderer.enabled )
        {
            spr.renderer.enabled = true;
        }
        if( !spr.enabled )
        {
            spr.enabled = true;
        }

		if( spr.useAtlas )
		{
			if( texture == AMiscGame._texTrans ||
				texture.name.Contains("transparence")==true ||
				texture.name.Contains("transparence2")==true ||
				texture.name.Contains("transparency")==true )
			{
	            spr.renderer.enabled = false;
				spr.enabled = false;
				return spr;
			}
		}

        spr.renderer.material.mainTexture = texture;
        if( bResize )
        {
            spr.width = texture.width;
            spr.height = texture.height;
        }
        spr.transform.position = new Vector3(spr.transform.position.x+vecPos.x, spr.transform.position.y+vecPos.y, spr.transform.position.z+vecPos.z );
        spr.Commit();
        return spr;
    }
    

    // WARN : THIS IS ONLY AVAILABLE IN 3D; BECAUSE OF POSITION IS IMPORTANT FOR ARRANGE VIEW!!
    public static exSprite SetImage( string strObjName, string strPath, bool bResize=false, Vector3 vecPos=new Vector3() )
    {
	    GameObject go = GameObject.Find(strObjName);
	    if( null != go )
	    {
		    exSprite spr = go.GetComponent<exSprite>();

            if( !spr.renderer.enabled )
            {
                spr.renderer.enabled = true;
            }

			// 이미지이름 요청에 의한 부분.
			strPath = Check_LoadedImageName( spr, strPath );
			if( spr.useAtlas ) // 아틀라스 텍스처를 사용하는 부분. 
			{
				CheckAndSetAtlasTexture( ref spr );
			}
            
            if( !spr.enabled )
            {
                spr.enabled = true;
            }

            if( !spr.useAtlas )
            {
		        Texture2D texture = (Texture2D)Resources.Load( strPath );
                spr.renderer.material.mainTexture = texture;
                if( bResize )
                {
                    spr.width = texture.width;
                    spr.height = texture.height;
                }
            }
            else
            {
                int iIndex = spr.atlas.GetIndexByName( strPath );
                if( iIndex>=0 )
                {
                    spr.SetSprite( spr.atlas, iIndex, false );
                }
            }
            spr.transform.position = new Vector3(spr.transform.position.x+vecPos.x, spr.transform.position.y+vecPos.y, spr.transform.position.z+vecPos.z );
            spr.Commit();
            return spr;
        }        
        return null;
    }

    public static void SetImage( GameObject goSprite, string strPath, bool bResize=false )
    {
        if( goSprite == null )
            return;

        exSprite spr = goSprite.GetComponent<exSprite>();

        if( !spr.renderer.enabled )
        {
            spr.renderer.enabled = true;
        }
        if( !spr.enabled )
        {
            spr.enabled = true;
        }

		// 이미지이름 요청에 의한 부분.
		strPath = Check_LoadedImageName( spr, strPath );

        if( spr.useAtlas ) // 아틀라스 텍스처를 사용하는 부분. 
		{
			CheckAndSetAtlasTexture( ref spr );
		}

        if( !spr.useAtlas )
        {
            Texture2D texture = (Texture2D)Resources.Load( strPath );
            if( null!=texture )
            {
                spr.renderer.material.mainTexture = texture;
                if( bResize )
                {
                    spr.width = texture.width;
                    spr.height = texture.height;
                }
                spr.Commit();
            }
            else
            {
                Debug2.Log( "null = "+strPath );
            }
        }
        else
        {
            int iIndex = spr.atlas.GetIndexByName( strPath );
            if( iIndex>=0 )
            {
                spr.SetSprite( spr.atlas, iIndex, false );
            }
            if( bResize ) spr.customSize = false;
            spr.Commit();
        }
    }

    public static void SetImage( exSprite sprite, string strPath, bool bResize = false )
    {
        if (!sprite.renderer.enabled)
        {
            sprite.renderer.enabled = true;
        }
        if (!sprite.enabled)
        {
            sprite.enabled = true;
        }

        // 일반 텍스처를 사용하는 부분.
        if (sprite.useAtlas == false)
        {
            Texture2D text = (Texture2D)Resources.Load(strPath);
            SetImage(sprite, text, bResize);
        }
		else
        {
			// 아틀라스 텍스처를 사용하는 부분.
	        // 이미지이름 요청에 의한 부분.
	        strPath = Check_LoadedImageName( sprite, strPath ); //use this when u call the super_Sprite pool . 

			if( sprite.useAtlas ) // 아틀라스 텍스처를 사용하는 부분. 
			{
				CheckAndSetAtlasTexture( ref sprite );
			}
			
            int iIndex = sprite.atlas.GetIndexByName(strPath);
            if (iIndex >= 0)
            {
                sprite.SetSprite(sprite.atlas, iIndex, false);
            }
            if (bResize) sprite.customSize = false;
            sprite.Commit();
        }
    }

    public static void SetAtlasImage( exSprite sprite, string strImageName )
    {
	    if( !sprite.renderer.enabled )
	    {
		    sprite.renderer.enabled = true;
	    }
	    if( !sprite.enabled )
	    {
		    sprite.enabled = true;
	    }

		if( sprite.useAtlas ) // 아틀라스 텍스처를 사용하는 부분. 
		{
			CheckAndSetAtlasTexture( ref sprite );
		}
		
	    if( null != strImageName )
        {
            try
            {
				if( sprite.atlas !=null )
				{
					int iIndex = sprite.atlas.GetIndexByName(strImageName);
					if( iIndex >= 0 )
					{
						sprite.SetSprite(sprite.atlas, iIndex, false);
					}
				}
                sprite.Commit();
            }
            catch( Exception ex )
            {
                Debug.Log(ex.ToString() + "  " + strImageName);
            }
	    }
	    else
	    {
		}
	}

    public static void SetImage( exSprite sprite, Texture2D text, bool bResize=false )
    {
        if( !sprite.renderer.enabled )
        {
            sprite.renderer.enabled = true;
        }
        if( !sprite.enabled )
        {
            sprite.enabled = true;
        }

        // 투명색 텍스처는 rendering off
		if( true == sprite.useAtlas )
		{
			if( text == AMiscGame._texTrans ||
				text.name.Contains("transparence")==true ||
				text.name.Contains("transparence2")==true ||
				text.name.Contains("transparency")==true )
			{
	            sprite.renderer.enabled = false;
				sprite.enabled = false;
				return;
			}
		}

		if( null != text )
		{
            try
            {
                sprite.renderer.material.mainTexture = text;
                if( bResize )
                {
                    sprite.width = text.width;
                    sprite.height = text.height;
                }
                sprite.Commit();
            }
            catch( Exception ex )
            {
                Debug.Log(ex.ToString() + "  " + sprite.name);
            }
		}
		else
		{
		}
	}

	public static void SetImage( GameObject gameObject, string strObjName, string strPath, bool bResize=false )
    {
        exSprite sprite = (exSprite)GetChildEx( gameObject, strObjName );
        SetImage( sprite, strPath, bResize );
    }

    public static void SetImage( GameObject gameObject, string strObjName, string strPath, Vector2 vecPos )
    {
        exSprite sprite = (exSprite)GetChildEx( gameObject, strObjName );

        if( !sprite.renderer.enabled )
        {
            sprite.renderer.enabled = true;
        }
        if( !sprite.enabled )
        {
            sprite.enabled = true;
        }

        Texture2D texture = (Texture2D)Resources.Load( strPath );
        sprite.renderer.material.mainTexture = texture;
        sprite.width = texture.width;
        sprite.height = texture.height;
        sprite.transform.position = new Vector3(sprite.transform.position.x+vecPos.x, sprite.transform.position.y+vecPos.y, sprite.transform.position.z );
        sprite.Commit();
    }

    // you can get front image as back image like image lobby or something
    public static void SetImageByWeb( GameObject go, string strPath, string strFileName, string strUrl )
    {
		if( null == strFileName ) return;
		if( 0==strFileName.Length ) return;

        if( null != SRoot._this )
        {
            SRoot._this.SetImageByWeb( go, strPath, strFileName, strUrl );
        }
    }

    // you can get front image as back image like image lobby or something
    public static void SetImageByWebPool( GameObject go, string strPath, string strFileName, string strUrl )
    {
		if( null == strFileName ) return;
		if( 0==strFileName.Length ) return;

        if( null != SRoot._this )
        {
            SRoot._this.SetImageByWebPool( go, strPath, strFileName, strUrl );
        }
    }

    // you can get front image as back image like image lobby or something
    public static void SetImageByWeb( GameObject go, string strFileName, string strType )
    {
		if( null == strFileName ) return;
		if( 0==strFileName.Length ) return;

        if( null == go )
            return;

        go.transform.localScale = new Vector3( go.transform.localScale.x, go.transform.localScale.y, go.transform.localScale.z );
        string strPath = Application.persistentDataPath + "/png";
        string strFile = strFileName + ".png";

#if UNITY_EDITOR
        string strUrl = string.Format(SharedData.stAuthLine.CDNSERVER_HTTP+"/png/{0}/{1}", strType, strFile );
        if( 0 == SharedData.stAuthLine.iUseLineCDN)
        {
            strUrl = string.Format(T3Lua.GetString("URL_CDN")+"/png/{0}/{1}", strType, strFile );
        }
#else
        string strUrl = string.Format(SharedData.stAuthLine.CDNSERVER_HTTP+"/png/{0}/{1}", strType, strFile );
        if( 0 == SharedData.stAuthLine.iUseLineCDN )
        {
            strUrl = string.Format(T3Lua.GetString("URL_CDN")+"/png/{0}/{1}", strType, strFile );
        }
#endif

        SetImageByWeb( go, strPath, strFile, strUrl );
    }

    public static void SetImageByWeb2( GameObject go, string strFileName, string strUrl )
    {
        go.transform.localScale = new Vector3( go.transform.localScale.x, go.transform.localScale.y, go.transform.localScale.z );
        string strPath = Application.persistentDataPath + "/png";
        SetImageByWeb( go, strPath, strFileName, strUrl );
    }

    // you can get image only having emblem cidx
    public static void SetEmblemByWeb( GameObject go, string strFileName, Vector2 vec2 )
    {
        SetImageByWeb( go, strFileName, "emblem" );

        exSprite exSpr = go.GetComponent<exSprite>();
        MeshRenderer meshRenderer = exSpr.GetComponent<MeshRenderer>();
        meshRenderer.material.SetTextureScale( "_MainTex", new Vector2(1.0f,(100.0f-Mathf.Abs(vec2.y))*0.01f) );
        meshRenderer.material.SetTextureOffset( "_MainTex", new Vector2(0.0f,vec2.y*0.01f) );

        exSpr.height = 100.0f-Mathf.Abs(vec2.y);
        exSpr.transform.Translate( 0.0f, -vec2.y/2.0f, 0.0f );
    }

    // load default image from Resources 
    public static void DefaultPhoto()
    {
        _texPhotoB = (Texture2D)Resources.Load("Images/New/Common/default_b");
        _texPhotoS = (Texture2D)Resources.Load("Images/New/Common/default_s");
    }

    // PHOTO of emblem
    public static void SetPhotoByWeb( exSprite spr, string strFileName )
    {
        SetPhotoByWeb( spr.gameObject, strFileName );
    }

    public static void SetPhotoByWeb( GameObject go, string strFileName )
    {
        if( null == _texPhotoB )
        {
            DefaultPhoto();
        }

        if( null != go )
        {
            exSprite spr = go.GetComponent<exSprite>();
            if( null != spr )
            {
                // because of some bugged photo name
                if( strFileName.CompareTo("rb0")==0 )
                {
                    SetImage( spr, _texPhotoB );
                }
                else if( strFileName.CompareTo("rs0")==0 )
                {
                    SetImage( spr, _texPhotoS );
                }
                else
                {
					string strPath = Application.persistentDataPath + "/png";
					string strFile = strFileName + ".png";
					string strUrl = SharedData.stAuthLine.CDNSERVER_HTTP+"/png/player/"+strFile;
					if( 0 == SharedData.stAuthLine.iUseLineCDN )
					{
	                    strUrl = T3Lua.GetString("URL_CDN")+"/png/player/"+strFile;
					}

                    if( null != SRoot._this )
                    {
                        SRoot._this.SetPhotoByWeb( strPath, strFile, strUrl, go );
                    }
                }
            }
        }
    }

    public static byte[] GetResBytes(string strUrl)
    {
        byte[] bData = null;
        FileStream stream = File.OpenRead(strUrl);

        try
        {
            bData = new byte[stream.Length];
            stream.Read(bData, 0, Convert.ToInt32(stream.Length));
            stream.Close();
        }
        catch (Exception)
        {
        }
        finally
        {
            stream.Close();
        }

        return bData;
    }

    public static GameObject SetGaugeForBorder( string strObjName, float fWidth )
    {
        exSpriteBorder spr = GameObject.Find(strObjName).GetComponent<exSpriteBorder>();
        spr.width = fWidth;
        spr.Commit();
        return spr.gameObject;
    }

    public static GameObject SetGaugeForBorder( GameObject go, float fWidth )
    {
        exSpriteBorder spr = go.GetComponent<exSpriteBorder>();
        spr.width = fWidth;
        spr.Commit();
        return spr.gameObject;
    }

    public static GameObject SetGauge( string strObjName, float fWidth )
    {
        exSprite spr = GameObject.Find(strObjName).GetComponent<exSprite>();
        spr.width = fWidth;
        spr.Commit();
        return spr.gameObject;
    }

    public static GameObject SetGauge( string strObjName, float fWidth, Color color )
    {
        exSprite spr = GameObject.Find(strObjName).GetComponent<exSprite>();
        spr.width = fWidth;
        spr.color = color;
        spr.Commit();
        return spr.gameObject;
    }

    public static GameObject SetGauge( GameObject gameObject, string strObjName, float fWidth )
    {
        exSprite spr = (exSprite)GetChildEx( gameObject, strObjName );
        spr.width = fWidth;
        spr.Commit();
        return spr.gameObject;
    }

	public static void LoadLevelInit( string strSceneName )
	{
		_listBackStack.Add( strSceneName );
		Resources.UnloadUnusedAssets();
	}
	
    static public void LoadLevelAdditive( string strName, bool bAddQue=true )
    {
	    if( 0 < _listBackStack.Count )
	    {
		    string strLast = _listBackStack[0];
		    if( strLast.CompareTo(strName)==0 )
		    {
			    return;
		    }
	    }
		
        Progress( true, true );
        BaseScene.ToastHide();

        // it is adding default;
        if( true == bAddQue )
        {
            _listBackStack.Add( strName );
        }

        // clear out old unity game resource
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// this function is used only when it load 'login' for the 'start/logo'
    /// load 'login' and then unload 'start/logo'
    /// </summary>
    static public void LoadLevelRemoveCurrentScene( string strName, bool bClearAll=false, bool bClearOnlyCurrent=false )
    {
        LoadLevelChange( strName, false, true );
    }

    static public void LoadLevelChange( string strName, bool bClearAll=false, bool bClearOnlyCurrent=false )
    {
        Progress( true, true );
        BaseScene.ToastHide();

        if( true == bClearAll )
        {
            // REMOVE ALL RELATED OBJECTS
            for( int i=0; i<_listBackStack.Count; ++i )
            {
                string str = _listBackStack[i];
                GameObject go = GameObject.Find(str);
                if( null != go )
                {
                    GameObject.DestroyImmediate(go);
                }
            }
            _listBackStack.Clear();
        }
        else
        {
            // only last one 
            if( 0 != _listBackStack.Count )
            {
                int iIndex = _listBackStack.Count - 1;
                string strLast = _listBackStack[iIndex];
                GameObject go = GameObject.Find( strLast );
                GameObject.DestroyImmediate( go );
                _listBackStack.RemoveAt( iIndex );
            }
        }

        // DONT LOAD NEW SCENE
        if( false == bClearOnlyCurrent )
	    {
            _syncScene = Application.LoadLevelAdditiveAsync( strName );
        }
        _listBackStack.Add( strName );

        // clear out old unity game resource
        Resources.UnloadUnusedAssets();
    }

    static public void LoadLevelBack()
    {
        if( 0 == _listBackStack.Count )
        {
            return;
        }
        int iIndex = _listBackStack.Count - 1;
        string strLast = _listBackStack[iIndex];
        GameObject go = GameObject.Find( strLast );

        T3BaseTouchListener scr = go.GetComponent<T3BaseTouchListener>();
        scr.bActivity = false;

        // destory current scene
        GameObject.Destroy( go );
        _listBackStack.RemoveAt(iIndex);

        // activate top one
		iIndex = _listBackStack.Count - 1;
		if( 0<=iIndex )
		{
	        strLast = _listBackStack[iIndex];
	        go = GameObject.Find( strLast );
	
	        scr = go.GetComponent<T3BaseTouchListener>();
	        scr.bActivity = true;
	    }

        // clear out old unity game resource
        Resources.UnloadUnusedAssets();
    }

    // for remove only progress, keeping open toast
    static public void LoadLevelRemove(string strName)
    {
        BaseScene.ToastHide();

        if( 0 != _listBackStack.Count )
        {
            int iIndex = _listBackStack.Count - 1;
            string strLast = _listBackStack[iIndex];
            GameObject go = GameObject.Find( strLast );
            GameObject.DestroyImmediate( go );
            _listBackStack.RemoveAt( iIndex );
        }
        Resources.UnloadUnusedAssets();
    }

	public static T3Toast GetComponentToast( GameObject go )
	{
		return go.GetComponent<T3Toast>();
	}

	public static GameObject Instantiate( UnityEngine.Object go )
	{
		return (GameObject)GameObject.Instantiate( go );
	}

	public static void Instantiate( UnityEngine.Object go , string strName )
	{
		GameObject goNew = (GameObject)GameObject.Instantiate( go );
		goNew.name = strName;
	}

	// copy TO 
	public static Texture2D Fill(Texture2D textureSrc, int iDestX, int iDestY, int iSrcX, int iSrcY, int iSrcWidth, int iSrcHeight)
	{
		Texture2D textureFilled = new Texture2D( iSrcWidth, iSrcHeight );
		textureFilled.SetPixels( iDestX, iDestY, iSrcWidth, iSrcHeight, textureSrc.GetPixels(iSrcX,iSrcY,iSrcWidth,iSrcHeight) );
		textureFilled.Apply();
		return textureFilled;
	}

	public static GameObject PlayAniAndInstantiate(GameObject goParent, string strPrefab)
	{
		GameObject goInstance = (GameObject)GameObject.Instantiate( Resources.Load(strPrefab) );
		Vector3 vec3Pos = goInstance.transform.localPosition;
		T3BaseObject.SetParent(goInstance, goParent, vec3Pos, Vector3.one);
		if( null != goInstance.particleSystem )
		{
			goInstance.particleSystem.Play();
		}
		if( null != goInstance.animation )
		{
			goInstance.animation.Play();
		}
		for(int i=0;i<goInstance.transform.childCount;++i)
		{
			Transform trAni = goInstance.transform.GetChild(i);
			Animation ani2 = trAni.GetComponent<Animation>();
			if( null != ani2 )
			{
				ani2.Play();
			}
		}
		return goInstance;
	}
	
	public static void PlayAni(GameObject goAni)
	{
		if( null == goAni )
		{
			return;
		}
		if( null != goAni.particleSystem )
		{
			goAni.particleSystem.Play();
		}
		if( null != goAni.animation )
		{
			goAni.animation.Play();
		}
		for(int i=0;i<goAni.transform.childCount;++i)
		{
			Transform trAni = goAni.transform.GetChild(i);
			Animation ani2 = trAni.GetComponent<Animation>();
			if( null != ani2 )
			{
				ani2.Play();
			}
		}
	}

	public static bool IsHaveJongSung(int ichar)
	{
		int base1 = ichar - 44032;
		int jong = base1 % 28;
		return (0<jong?true:false);
	}

	public class STFontLineInfo
	{
		public int iMaxWidth;
		public int iHeight;
		public int iLines;
	}

	public static void GetTimeValue( int iTime, ref int iType, ref int iVal )
	{
		int iSec = iTime;
		int iMin = iSec / 60;
		int iHour = iMin / 60;
		int iDay = iHour / 24;

		if( 0<iDay )
		{
			iType = 4;
			iVal = iDay;
		}
		else if( 0<iHour )
		{
			iType = 3;
			iVal = iHour;
		}
		else if( 0<iMin )
		{
			iType = 2;
			iVal = iMin;
		}
		else if( 0<iSec )
		{
			iType = 1;
			iVal = iSec;
		}
	}

	public static GameObject CreatePrefab(string Path, string name = null, GameObject goParent = null)
	{
		GameObject obNew = (GameObject)GameObject.Instantiate(Resources.Load(Path));
		if (goParent != null) obNew.transform.parent = goParent.transform;
		if (name != null) obNew.name = name;

		obNew.transform.localPosition = Vector3.zero;

		return obNew;
	}

}
