/*
 * Scene listing the team's total record per league in a vertical recycled list: games, wins,
 * draws, losses and win rate. Start attaches an adapter to the list view. When the child tween-in
 * completes, Request(1) asks the cache service for the records. ResponseTotalRecordInfo then sets
 * the title, hands the list to the adapter and refreshes the view. The adapter fills each pooled
 * row when it scrolls to a position, finding the row's children by path under its unique name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
//-----------------------------------------------------------------------------------------------------------
public class SRecordInfo : GameScene
{	
	#region Adapter
	/// <summary>
	/// Supplies the list view with the row count, a pool of 15 row objects, and the contents for a
	/// row whenever a position is shown.
	/// </summary>
	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		/// <summary>
		/// SetData replaces this with the caller's list, so the adapter and the scene share one
		/// list object.
		/// </summary>
		private List<Defines.STTotalRecordInfo> _listData = new List<Defines.STTotalRecordInfo>();

		//------------------------------------------------------------
		public EfficedentAdapter()
		{
		}
		//------------------------------------------------------------
		public void OnDestroy()
		{
			// Clearing also empties the list given to SetData, since it is the same object.
			_listData.Clear();
		}
		//------------------------------------------------------------
		public void SetData( List<Defines.STTotalRecordInfo> listData)
		{
			_listData = listData; 
		}
		//------------------------------------------------------------
		public List<Defines.STTotalRecordInfo> GetData()
		{
			return _listData; 
		}
		//------------------------------------------------------------
		public override int getCount()
		{
			return _listData.Count;

		}     
		//------------------------------------------------------------
		public override int getShuttleCount()
		{
			// A fixed pool of 15 row objects is reused while scrolling, however many records there
			// are.
			return 15;
		}     
		//------------------------------------------------------------
		public override int getShuttleSeekJump()
		{
			return 1;
		}    
		//------------------------------------------------------------
		public override int getShuttleWidth()
		{
			return 200;
		}   
		//------------------------------------------------------------
		public override GameObject getShuttleView( ref GameObject goProto, int iShuttleIdx )
		{
			// The prototype is loaded once through the ref and reused for later rows.
			if( null == goProto )
			{
				goProto = (GameObject)Resources.Load( "prefab/RecordInfo/RecordInfo" );
			}


			GameObject goInstance = Instantiate(goProto) as GameObject;
			// Gives each pooled row a unique name, such as RI3, because SetCell finds the row's
			// children by path from this name.
			goInstance.name = "RI" + iShuttleIdx;
			return goInstance;
		}   
		//------------------------------------------------------------
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// iPosition indexes the data list, so it must be below getCount.
			SetCell(  spriteParent, _listData[iPosition], iPosition );
			yield return null;
		}   
		//------------------------------------------------------------
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}   
		//------------------------------------------------------------
		void SetCell( exSpriteBase spriteCell, Defines.STTotalRecordInfo stData, int iPosition )
		{
			T3BaseButton button = spriteCell.GetComponent<T3BaseButton>();
			if( null != button )
			{
				// Attaches the record to the row's button, if the row has one.
				button._obj = stData;
			}
			string strPath = spriteCell.name;
			// Finds the rate bar by the row's name; GameObject.Find returns the first match, so
			// row names must differ.
			exSprite sprFill = GameObject.Find(strPath + "/Rate").GetComponent<exSprite>();
			if( null != stData )
			{
				AMisc.SetTextDynamic( strPath + "/dfontRecordName", AMiscGame.GetLeagueName( stData.eGameType, stData.iGameLevel ));
				AMisc.SetTextDynamic( strPath + "/dfontTotal", stData.iTotalGames.ToString() );
				AMisc.SetTextDynamic( strPath + "/dfontWin", stData.iTotalWin.ToString() );
				AMisc.SetTextDynamic( strPath + "/dfontDraw", stData.iTotalDraw.ToString() );
				AMisc.SetTextDynamic( strPath + "/dfontLose", stData.iTotalLose.ToString() );
				AMisc.SetTextDynamic( strPath + "/dfontRate", string.Format( "{0}%", stData.iTotalRate ) );
				// Clips the 159x17 bar by iTotalRate out of 100, so a rate of 40 passes (40, 100).
				AMisc.SetClip( sprFill, new Vector2( 159.0f, 17.0f ), new Vector2( stData.iTotalRate, 100 ) );
			}
			else
			{
				// A null record blanks every text and clips the bar with (0, 0), so a reused row
				// shows nothing left over from its last record.
				AMisc.SetTextDynamic( strPath + "/dfontRecordName", string.Empty );
				AMisc.SetTextDynamic( strPath + "/dfontTotal", string.Empty );
				AMisc.SetTextDynamic( strPath + "/dfontWin", string.Empty );
				AMisc.SetTextDynamic( strPath + "/dfontDraw", string.Empty );
				AMisc.SetTextDynamic( strPath + "/dfontLose", string.Empty );
				AMisc.SetTextDynamic( strPath + "/dfontRate", string.Empty );
				AMisc.SetClip( sprFill, new Vector2( 159.0f, 17.0f ), new Vector2( 0.0f, 0.0f ) );
			}

			GameObject goBarBG = GameObject.Find( strPath );
			exSprite sprBarBG = goBarBG.GetComponent<exSprite>();
			if( false == sprBarBG.useAtlas )
			{
				// Even positions get the first background and odd ones the second, giving
				// alternating stripes.
				if( 0 == iPosition %2 )	AMisc.SetImage( strPath, "Images/RecordInfo/recordinfo_listbg1", false );
				else	AMisc.SetImage( strPath, "Images/RecordInfo/recordinfo_listbg2", false );
			}
			else
			{
				if( 0 == iPosition %2 )	AMisc.SetAtlasImage( sprBarBG, "recordinfo_listbg1" );
				else	AMisc.SetAtlasImage( sprBarBG, "recordinfo_listbg2" );
			}
		}
		//------------------------------------------------------------
		void SetCellNull( exSpriteBase spriteCell )
		{
		}

	}
	#endregion

	private enum E_REQUEST_TYPE
	{
		E_REQUEST_OTHERTEAMHISTORY = 1,
	}

	public static SRecordInfo _this;

	public T3DynamicFont _dfontTeamName;

	public T3ListViewShuttleVertical _listView;
	EfficedentAdapter _adapter;


	List<Defines.STTotalRecordInfo> _listTotalRecordInfo;

	public List<T3DynamicFont> _listListBarFont;

	//--------------------------------------------------------------------------------------------------------------
	public override void OnDestroy()
	{
		base.OnDestroy();
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void Awake()
	{
		base.Awake();
		_this = this;

		AMiscGame.SetGameText( _listListBarFont[0], 551 );
		AMiscGame.SetGameText( _listListBarFont[1], 521 );
		AMiscGame.SetGameText( _listListBarFont[2], 552 );
		AMiscGame.SetGameText( _listListBarFont[3], 553 );
		AMiscGame.SetGameText( _listListBarFont[4], 554 );
		AMiscGame.SetGameText( _listListBarFont[5], 528 );
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void Start()
	{
		base.Start();

		SRoot._this.SetBG("bg_shop");

		_adapter = new EfficedentAdapter();
		_listView.SetAdapter( _adapter );
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void OnTweenInComplete( bool bChild )
	{
		base.OnTweenInComplete( bChild );
		if( false == bChild )
		{
			return;
		}

		// Records are requested only when the callback reports a child (bChild true).
		Request( 1 );
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void Request( int iRequestState, params object[] aParam )
	{
		base.Request( iRequestState, aParam );

		if( false == BaseScene._loginNet._socket.IsConnected() )
		{
			return;
		}

		AMisc.Progress( true, true, -1 );
		// Passes this scene to the network object before sending.
		BaseScene._loginNet.SetScene( this );
		// Switches on the inherited _iRequestState rather than the parameter, so the case chosen
		// is whatever that field holds after base.Request.
		switch( _iRequestState )
		{
		case 1 : 
			BaseScene._loginNet._kProxyCache.RequestTotalRecordInfo( Defines.E_SERVICE.CACHE );
			break;
		// Unknown states hide the progress indicator shown just above.
		default : AMisc.Progress( false, true, -1 ); break;
		}
	}
	//--------------------------------------------------------------------------------------------------------------
	public void ResponseTotalRecordInfo( List<Defines.STTotalRecordRank> listTotalRecordRank, List<Defines.STTotalRecordInfo> listTotalRecordInfo )
	{
		// The title is a game text looked up by key, with the team name placed into its format
		// string.
		AMisc.SetTextDynamic( _dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SRECORDINFO", 1)), SharedData.stTeamInfo.strTeamName) );
		_listTotalRecordInfo = listTotalRecordInfo;
		// The list is shared with the adapter, not copied; notifyDataSetChanged redraws the rows
		// from it.
		_adapter.SetData( _listTotalRecordInfo );
		_adapter.notifyDataSetChanged( true );

		// Hides the progress indicator that Request showed.
		AMisc.Progress( false, true, -1 );
	}

}
