/*
 * Keeps items both in a dictionary for lookup by integer key and in a list in insertion order; new
 * keys go to both, and Remove and Clear update both.
 */
using UnityEngine;
using System.Collections.Generic;

public class T3Table<T>
{
	Dictionary<int, T> _dic = new Dictionary<int, T>();
	List<T> _list = new List<T>();
	public T3Table()
	{
	}
	
	public void Add(int iKey, T stData)
	{
		if ( _dic.ContainsKey(iKey) )
		{
            _dic.Add(iKey, stData);
		}
		else
        {
            _dic.Add(iKey, stData);
            _list.Add(stData);
        }
	}
	
	public Dictionary<int, T> GetDictionary()
	{
		return _dic;
	}

    public List<T> GetList()
	{
		return _list;
	}
	
	public T Find(int iKey)
	{	
		if ( _dic.ContainsKey(iKey) )
		{	  
			return _dic[iKey];
		}
		// A missing key yields default(T), which is null for reference types.
		return default(T);
	}
	
	public int GetCount()
	{
		return _dic.Count;
	}
	
	public void Remove(int iKey)
	{
		if ( _dic.ContainsKey(iKey) )
		{			
			T aObj = _dic[iKey];
            _dic.Remove(iKey);
			// Removes the first list element equal to the removed value, so if equal values sit
			// under different keys, the earlier one goes.
			T foundObj = _list.Find( element => ((T)element).Equals(aObj));
			_list.Remove(foundObj);
		}
	}
	
	public void Clear()
	{
		_dic.Clear();
		_list.Clear();
	}
}
