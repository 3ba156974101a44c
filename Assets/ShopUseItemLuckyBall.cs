/*
 * Endlessly pulses this popup's btnBall/Triangle child with iTween: each fade's oncomplete
 * callback names the opposite fade method on this object, so fading in and out alternate forever.
 */
using UnityEngine;


public class ShopUseItemLuckyBall : PopupScene {

	GameObject _goTriangle;

	public override void Start() {

		// Looked up by path from this object's name, before the first fade needs it.
		_goTriangle = GameObject.Find(string.Format("{0}/btnBall/Triangle", gameObject.name));
		MentActionFadeOut();
	}

	void MentActionFadeIn() {
		iTween.FadeTo(_goTriangle, iTween.Hash(
			"alpha",					1.0f,
			"time", 						0.8f,
			"oncompletetarget",	gameObject,
			"oncomplete",			"MentActionFadeOut"
			));
	}
	
	void MentActionFadeOut() {
		iTween.FadeTo(_goTriangle, iTween.Hash(
			"alpha",					0.0f,
			"time", 						1.0f,
			"oncompletetarget",	gameObject,
			"oncomplete",			"MentActionFadeIn"
			));
	}
}
