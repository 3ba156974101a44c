/*
 * Keeps at most one T3BaseButton checked in a group. SetCheck unchecks the previous button before
 * checking the new one, and Start checks the button assigned in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class T3GroupCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {

        if(null != _btnChecked)
        {
            _btnChecked.SetChecked(true);
        }
	}
	
    public T3BaseButton _btnChecked;
    public List<T3BaseButton> _list = new List<T3BaseButton>();

    public void Add(T3BaseButton btn)
    {
        _list.Add(btn);
    }
    
    public void Remove(T3BaseButton btn)
    {
        _list.Remove(btn);
    }

    public bool IsSame(T3BaseButton btn)
    {
        if(_btnChecked == btn)        
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Passing the current button does nothing, and passing null only unchecks the current one.
    /// _list is not consulted.
    /// </summary>
    public void SetCheck(T3BaseButton btn)
    {
        if (null != _btnChecked )
        {
            if(btn == _btnChecked)
            {
                return;
            }
            _btnChecked.SetChecked(false);
            _btnChecked = null;
        }

        if (null == btn)
            return;

        _btnChecked = btn;
        _btnChecked.SetChecked(true);
    }
}
