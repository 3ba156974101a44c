/*
 * Shows one continent or nation button: a lock sprite, a background, a circular progress mesh, and
 * a bobbing iTween motion while the entry is still open. SetContinent turns the clear count into a
 * percentage and picks either the all-clear look or the progress ring. SetLock toggles the lock
 * sprite, the background and the button's collider.
 */
using UnityEngine;

using Defines;

public class WCButton : MonoBehaviour
{
	public T3BaseButton		_button;
	public exSprite			_sprLock;
	public T3CircleMesh		_Circle;
	public exSprite			_sprBack;
	
	private float _fPercent;
	private Vector3 _vecStartPos;
	
	void Awake ()
	{
		// The start position lets SetContinent reset the button before a new MoveBy, so the
		// relative tweens do not add up.
		_vecStartPos = transform.position;
	}
	
	public virtual void SetContinent(STWCContinent data)
	{
		_button._obj = data.iContinentID;
		// For example, 3 of 4 cleared gives 75, and SetProgress turns that into a 270-degree ring.
		_fPercent = data.iClearCount * 100f / data.iTotalCount;
		transform.position = _vecStartPos;
		if (data.bClear || _fPercent == 100f) {
			SetAllClear();
			iTween.Stop(gameObject);
		} else {
			SetProgress(_fPercent);
			iTween.MoveBy(gameObject, iTween.Hash("y", -5f, "looptype", iTween.LoopType.pingPong, "islocal", true, "time", 0.6f));
		}
	}
	
	public void SetNation(SWCContinent.STWCTeam data)
	{
		_button._obj = data;
		switch (data._eTourType) {
		case STour.E_TOUR_TYPE.E_TOUR_NONE:
		case STour.E_TOUR_TYPE.E_TOUR_OPEN:
		case STour.E_TOUR_TYPE.E_TOUR_READY:
		case STour.E_TOUR_TYPE.E_TOUR_PLAY:
			// Only open or in-progress tour states bob. Completed or closed ones stay still.
			iTween.MoveBy(gameObject, iTween.Hash("y", -5f, "looptype", iTween.LoopType.pingPong, "islocal", true, "time", 0.6f));
			break;
		}
	}
	
	public void SetLock(bool bLock)
	{
		_sprLock.gameObject.SetActive(bLock);
		_sprBack.gameObject.SetActive(!bLock);
		_button.SetCollide(!bLock);
		if (bLock) {
			iTween.Stop(gameObject);
		}
	}
	
	public void SetProgress(float percent)
	{
		Texture2D texCircle = (Texture2D)Resources.Load("Images/New/WChallenge/nation_3");
		AMisc.SetImage(_sprBack, "nation_1", false);
		_Circle.SetImage(texCircle);
		_Circle.Create(36, 46f, 360f);
		// Below 360 degrees the ring is shown and rotated to the angle. A full ring only stops the
		// bobbing.
		float angle = 360f * (percent / 100f);
		if (angle < 360f) {
			_Circle.gameObject.SetActive(true);
			_Circle.SetAngle(angle);
			_Circle.transform.rotation = Quaternion.Euler(0f, 0f, angle);
		} else {
			iTween.Stop(gameObject);
		}
		SetLock(false);
	}
	
	private void SetAllClear()
	{
		AMisc.SetImage(_sprBack, "nation_2", false);
		_Circle.gameObject.SetActive(false);
		SetLock(false);
	}
}
