/*
 * Shows a popup as a single shared instance: InstantiatePrefab creates or reuses it and hands its
 * parameters to PreStart, which sets the texts and starts the entry animation. Entry waits one
 * second with the popup at y 800, then snaps it to y 0 and scales it from 0.8 to full size. Button
 * 7777 scales it down and then destroys the object. iTween calls the follow-up steps by method
 * name, so those names must match the strings.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// 휴면 유저 보상 - 팝업창
public class DormantReward : PopupScene
{
	/// <summary>
	/// Survives between calls. After Destroy, Unity's null comparison treats it as null, so the
	/// next call builds a new one.
	/// </summary>
	public static GameObject	_goPrefab;
	public GameObject			_goPopup;
	public T3DynamicFont		_dfontTitle;
	public T3DynamicFont		_dfontDescription;
	public T3DynamicFont		_dfontBackFont;

	public DormantReward() : base() {}

	public static void InstantiatePrefab(GameObject goParent, params System.Object[] aParam)
	{
		if(null == _goPrefab)
		{
			_goPrefab = (GameObject)Instantiate(Resources.Load("Prefab/Home/DormantReward"));
			_goPrefab.name = "DormantReward";
		}
		
		_goPrefab.GetComponent<DormantReward>().SetPreStartParams(aParam);
		T3BaseObject.SetParent(_goPrefab, goParent);
	}
	
	public override void Start()
	{
		base.Start();

		AMiscGame.SetGameText(_dfontBackFont, 572);
	}
		
	protected override void PreStart(System.Object[] aoParam)
	{
		base.PreStart(aoParam);

		// The first parameter must be a boxed byte, or the unboxing cast throws.
		byte		byAbnormalState = (byte)aoParam[0];

		MoveIn(byAbnormalState);
	}
	
	
	public void MoveIn(byte byAbnormalState)
	{
		
		AMisc.SetTextDynamic(_dfontTitle, StringData.GetStringFromGameText(T3Lua.GetString("DORMANTREWARD", 1)));
		AMisc.SetTextDynamic(_dfontDescription, StringData.GetStringFromGameText(T3Lua.GetString("DORMANTREWARD", 2)));

		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 800, _goPopup.transform.localPosition.z);

		// UpdateTime here only serves as a one-second timer before MoveIn2.
		iTween.UpdateTime(gameObject, iTween.Hash("time", 1.0f, "oncompletetarget", gameObject, "oncomplete", "MoveIn2"));
	}
	
	private void MoveIn2()
	{
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 0, _goPopup.transform.localPosition.z);
		_goPopup.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
		iTween.ScaleTo(_goPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.4f,
					"oncompletetarget", gameObject, "oncomplete", "MoveInTweenEnd"));
	}
	
	private void MoveInTweenEnd()
	{
	}
	
	private void MoveOut()
	{
		iTween.ScaleTo(_goPopup, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, "time", 0.2f,
				"oncompletetarget", gameObject, "oncomplete", "MoveOutTweenEnd"));
	}
	
	private void MoveOutTweenEnd()
	{
		Destroy(this.gameObject);
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
		case 7777:
			MoveOut();
			break;
			
		}
	}
	

	private GameObject EffectPlay(string strPath)
	{
		GameObject	go =  (GameObject)Instantiate(Resources.Load(strPath));
		// Strips the clone suffix so the effect keeps the resource's name. It is parented at the
		// prefab's own local position and animated 0.2 s later.
		go.name = go.name.Replace("(Clone)", string.Empty);
		
		Vector3		vecPos = go.transform.localPosition;
		
		T3BaseObject.SetParent(go, gameObject, vecPos);
		
		StartCoroutine(EffectCoroutine(go));
		return go;
	}

	private IEnumerator EffectCoroutine(GameObject go)
	{
		yield return new WaitForSeconds(0.2f);

		AMisc.PlayAni(go);
	}

}
