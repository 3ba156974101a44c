/*
 * Shared base for the card effect components. It holds the countdown each subclass uses, the
 * update and end callbacks, and the card object to animate, which are all set through the public
 * setters before an effect's Start runs. It also provides a helper that spawns a prefab effect
 * from Resources.
 */
using UnityEngine;
using System.Collections;

public class CardEffectBase : MonoBehaviour
{
	protected float _fTime;
	protected SCard.EffectDelegate _delEffectUpdate;
	protected SCard.EffectDelegate _delEffectEnd;
	protected GameObject	   _goMove;
	
    public void SetEffectUpdate(SCard.EffectDelegate delEffectUpdate)
    {
        _delEffectUpdate = delEffectUpdate;
    }

    public void SetEffectEnd(SCard.EffectDelegate delEffectEnd)
    {
        _delEffectEnd = delEffectEnd;
    }
    
    public void SetEffectMoveGo(GameObject goMove)
    {
        _goMove = goMove;
    }
    
    public virtual void EndEffect()
    {
        
    }

    protected GameObject EffectPlay(string strPath)
    {
        GameObject goRet = (GameObject)GameObject.Instantiate(Resources.Load(strPath));
		goRet.name = goRet.name.Replace("(Clone)", string.Empty);
        Vector3 vecPosition = goRet.transform.localPosition;
		
        // Passes the prefab's own local position so the instance keeps its authored offset; most
        // callers then overwrite the parent and position themselves.
        T3BaseObject.SetParent(goRet, gameObject, vecPosition);

        // The coroutine runs on this component and calls PlayAni on the new effect 0.2 s after it
        // is spawned.
        StartCoroutine(EffectCoroutine(goRet));
		
        return goRet;
    }

    private IEnumerator EffectCoroutine(GameObject go)
	{
		yield return new WaitForSeconds(0.2f);
		// 프리팹 복구중 애니메이션 버그에 대한 대책.
		AMisc.PlayAni(go);
	}
}
