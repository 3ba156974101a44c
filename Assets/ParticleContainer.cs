/*
 * Shows or hides all ParticleSystems found under this object: Awake hides them unless
 * bStartVisible is set, and SetVisible then plays or stops each one, toggles its renderer and
 * drives any attached animation. bVisible records the last state set.
 */
using UnityEngine;

public class ParticleContainer : MonoBehaviour
{
	public bool		bStartVisible;	// 스타트가 visible인가?
	protected bool	bVisible = false;		// 현재 상황

	protected ParticleSystem[]	objPart = null;

	void Awake()
    {
		// Only systems present at Awake are collected, so any added under this object later are
		// ignored by SetVisible.
		objPart = this.GetComponentsInChildren<ParticleSystem>();

		// The visibility flag follows the start state: false after hiding, true when starting
		// visible.
		if( !bStartVisible )
		{
			bVisible = false;

			for( int i = 0 ; i < objPart.Length ; ++i )
			{
				objPart[i].Stop();
				objPart[i].renderer.enabled = false;
			}
		}
		else
		{
			bVisible = true;

		}
    }

	public bool GetVisible( ) 
	{
		return bVisible;
	}

	public void SetVisible(bool bV ) 
	{
		bVisible = bV;

		if( bVisible )
		{
			for( int i = 0 ; i < objPart.Length ; ++i )
			{
				objPart[i].renderer.enabled = true;
				objPart[i].Play();

				if( objPart[i].animation != null )
				{
					objPart[i].animation.Play();
				}
			}
		}
		else
		{
			for( int i = 0 ; i < objPart.Length ; ++i )
			{
				objPart[i].Stop();
				objPart[i].renderer.enabled = false;

				if( objPart[i].animation != null )
				{
					objPart[i].animation.Stop();
				}
			}
		}
	}
}
