/*
 * Wraps an ArrayList of strings with add, insert, remove and clear operations, and Get copies the
 * contents out as a string array.
 */
using System.Collections;
using UnityEngine;

public class T3LuaStringArray
{
    public ArrayList _array = new ArrayList();

    public T3LuaStringArray()
    {

    }

    public static T3LuaStringArray Alloc()
    {
        T3LuaStringArray pArray = new T3LuaStringArray();
        return pArray;
    }

    public void Add(string strData)
    {
        _array.Add(strData);
    }

    public void Insert(int iIdx, string strData)
    {
        _array.Insert(iIdx, strData);
    }

    public string[] Get()
    {
        // ToArray builds a new array on each call, so changing the returned array does not affect
        // _array.
        return (string[])_array.ToArray(typeof(string));
    }

    public void Remove(string strData)
    {
        _array.Remove(strData);
    }

    public void RemoveAt(int iIdx)
    {
        _array.RemoveAt(iIdx);
    }

    public void Clear()
    {
        _array.Clear();
    }

    public void Clone()
    {
        _array.Clone();
    }

}
