/*
 * Keeps a key/value store in a static Hashtable keyed by section and key, loaded from and written
 * back to sav.ini under Application.persistentDataPath. The first use of Instance or GetInstance
 * constructs the object and runs Init, which sets the file path and calls Load. Load parses the
 * file or, if the file is missing, creates it by saving the current table. Every public typed
 * setter stores its value as text under section "sav" through AddSetting and then rewrites the
 * whole file, and each typed getter reads the text back through GetSetting and parses it. Section
 * and key names are uppercased on every lookup and write, so names written through the setters
 * reach the file as "[SAV]" and uppercase keys.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UnityEngine;

public class IniManager
{

    /// <summary>
    /// Used as the Hashtable key; as a struct it gets value equality from ValueType, so two pairs
    /// with the same Section and Key strings find the same entry.
    /// </summary>
    private struct SectionPair
    {
        public string Section;
        public string Key;
    }

    /// <summary>
    /// Set only by Init; Load and the parameterless Save depend on Init having run first.
    /// </summary>
    static string _strCurrentFilePath;

    static IniManager instance = null;

    IniManager()
    { 
    
    }

    /// <summary>
    /// Static, so it is shared by every instance, and Load adds to it without clearing it first.
    /// </summary>
    static Hashtable keyPairs = new Hashtable();

    public void Install()
    {

    }

    public void Init()
    {
        _strCurrentFilePath = UnityEngine.Application.persistentDataPath + "/sav.ini";
        Load();
    }

    public void Load()
    {
        TextReader tr = null;
        String Line;
        String CurrentSection = null;
        // When the file is missing, Save writes out the current table, which is empty on a first
        // start, so the file exists on the next run.
        if (File.Exists(_strCurrentFilePath))
        {
            try
            {
                tr = new StreamReader(_strCurrentFilePath);
                Line = tr.ReadLine();
                while (Line != null)
                {
                    if (Line != string.Empty)
                    {
                        // A bracketed line starts a section, so "[Game]" gives "Game". Lines are
                        // neither trimmed nor uppercased, so section and key names keep their case
                        // and spaces from the file.
                        if (Line.StartsWith("[") && Line.EndsWith("]"))
                        {
                            // A new section
                            CurrentSection = Line.Substring(1, Line.Length - 2);
                        }
                        else
                        {
                            // A key
                            string[] keypair = Line.Split(new char[] { '=' }, 2);
                            SectionPair sectionPair;
                            string value = null;

                            // Keys that come before any section header go under "SRoot", and later
                            // keys stay in that section until a header appears.
                            if (CurrentSection == null)
                                CurrentSection = "SRoot";

                            sectionPair.Section = CurrentSection;
                            sectionPair.Key = keypair[0];

                            // The split is limited to two parts, so any further '=' stays in the
                            // value: "A=b=c" gives key "A" and value "b=c". A line with no '='
                            // becomes the key with a null value.
                            if (keypair.Length > 1)
                                value = keypair[1];

                            // Hashtable.Add throws if the same section/key pair is already
                            // present, whether it is repeated in the file or left from an earlier
                            // Load, and the exception leaves Load through the catch.
                            keyPairs.Add(sectionPair, value);
                        }
                    }
                    Line = tr.ReadLine();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The reader is closed whether parsing finishes or throws.
                if (tr != null)
                    tr.Close();
            }
        }
        else
        {
            Save();
        }
    }

    // Returns an ini value
    string GetSetting(string sectionName, string settingName)
    {
        SectionPair sectionPair;
        // Arguments are uppercased before the lookup while Load stores names as read, so only
        // entries whose names are uppercase in the file (as Save writes setter entries) are found.
        // A missing key and a key stored without '=' both return null.
        sectionPair.Section = sectionName.ToUpper();
        sectionPair.Key = settingName.ToUpper();
        if (keyPairs.ContainsKey(sectionPair))
            return (string)keyPairs[sectionPair];

        return null;
    }

    // returns an array containing the setting names
    public string[] EnumSection(string sectionName)
    {
        // Collects the key of every entry in the given section, in Hashtable enumeration order
        // rather than file order.
        ArrayList tmpArray = new ArrayList();

        foreach (SectionPair pair in keyPairs.Keys)
            if (pair.Section == sectionName.ToUpper())
                tmpArray.Add(pair.Key);
        return (string[])tmpArray.ToArray(typeof(string));
    }

    // Adds or replaces a setting to the table to be saved
    void AddSetting(string sectionName, string settingName, string settingValue)
    {
        SectionPair sectionPair;
        sectionPair.Section = sectionName.ToUpper();
        sectionPair.Key = settingName.ToUpper();

        // Removing first makes this a replace, because Hashtable.Add would throw on an existing
        // key.
        if (keyPairs.ContainsKey(sectionPair))
            keyPairs.Remove(sectionPair);

        keyPairs.Add(sectionPair, settingValue);
    }

    // Remove a setting
    void DeleteSetting(string sectionName, string settingName)
    {
        SectionPair sectionPair;
        sectionPair.Section = sectionName.ToUpper();
        sectionPair.Key = settingName.ToUpper();

        if (keyPairs.ContainsKey(sectionPair))
            keyPairs.Remove(sectionPair);
    }

    void Save(string newFilePath)
    {
        ArrayList sections = new ArrayList();
        String tmpValue = string.Empty;
        String strToSave = string.Empty;

        // The first pass gathers the distinct section names, and the second writes each section
        // followed by its keys, so order follows Hashtable enumeration and not insertion. For
        // section "SAV" with key "A" = "1", the text is "[SAV]\r\nA=1\r\n\r\n".
        foreach (SectionPair sectionPair in keyPairs.Keys)
            if (!sections.Contains(sectionPair.Section))
                sections.Add(sectionPair.Section);

        foreach (String section in sections)
        {
            strToSave += ("[" + section + "]\r\n");

            foreach (SectionPair sectionPair in keyPairs.Keys)
            {
                if (sectionPair.Section == section)
                {
                    tmpValue = (String)keyPairs[sectionPair];
                    // A null value is written as the bare key with no '=', which Load reads back
                    // as null.
                    if (tmpValue != null)
                        tmpValue = "=" + tmpValue;
                    strToSave += (sectionPair.Key + tmpValue + "\r\n");
                }
            }

            strToSave += "\r\n";
        }
        try
        {
            // StreamWriter creates or overwrites the file, so each save replaces the whole file
            // with the current table.
            TextWriter tw = new StreamWriter(newFilePath);

            tw.Write(strToSave);
            tw.Close();
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    public void Save()
    {
        Save(_strCurrentFilePath);
    }

    public void SetData(string strKey, string strValue)
    {
        // All setters use section "sav", which becomes "SAV", and save at once, so each call
        // rewrites the file.
        this.AddSetting("sav", strKey, strValue);
        Save();
    }

    public void SetInt(string strKey, int iValue)
    {
        this.AddSetting("sav", strKey, iValue.ToString());
        Save();
    }

    public void SetBool(string strKey, bool bValue)
    {
        // bool.ToString writes "True" or "False", both of which bool.TryParse in GetBool accepts.
        this.AddSetting("sav", strKey, bValue.ToString());
        Save();
    }

    public void SetFloat(string strKey, float fValue)
    {
        // float.ToString here and float.TryParse in GetFloat both use the current culture, so a
        // value reads back as written while the culture stays the same.
        this.AddSetting("sav", strKey, fValue.ToString());
        Save();
    }

    public void SetDouble(string strKey, double dfValue)
    {
        this.AddSetting("sav", strKey, dfValue.ToString());
        Save();
    }

    public void SetByte(string strKey, byte byValue)
    {
        this.AddSetting("sav", strKey, byValue.ToString());
        Save();
    }

    public void SetString(string strKey, string strValue)
    {
        this.AddSetting("sav", strKey, strValue);
        Save();
    }

    public bool IsKey(string strKey)
    {
        string value = this.GetSetting("sav", strKey);
        if (value == null) return false;

        return true;
    }

    public string GetString(string strKey, string strDefault)
    {
        string value = this.GetSetting("sav", strKey);
        if (value == null) return strDefault;

        return value;
    }

    public int GetInt(string strKey, int Default)
    {
        string value = this.GetSetting("sav", strKey);

        // Default is returned only when the key is absent. A stored value that fails to parse
        // makes TryParse set result to 0, so 0 is returned; the other typed getters follow the
        // same pattern, with false for GetBool.
        if (value == null) return Default;
        else
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }
    }

    public bool GetBool(string strKey, bool Default)
    {
        string value = this.GetSetting("sav", strKey);

        if (value == null) return Default;
        else
        {
            bool result;
            bool.TryParse(value, out result);
            return result;
        }
    }

    public byte GetByte(string strKey, byte Default)
    {
        string value = this.GetSetting("sav", strKey);

        if (value == null) return Default;
        else
        {
            byte result;
            byte.TryParse(value, out result);
            return result;
        }
    }

    public float GetFloat(string strKey, float Default)
    {
        string value = this.GetSetting("sav", strKey);

        if (value == null) return Default;
        else
        {
            float result;
            float.TryParse(value, out result);
            return result;
        }
    }

    public double GetDouble(string strKey, double Default)
    {
        string value = this.GetSetting("sav", strKey);

        if (value == null) return Default;
        else
        {
            double result;
            double.TryParse(value, out result);
            return result;
        }
    }

    /// <summary>
    /// Lazily creates the single instance and runs Init on first use; Instance below does the same,
    /// so either entry point loads the file.
    /// </summary>
    public static IniManager GetInstance()
    {
        if (instance == null)
        {
            instance = new IniManager();
            instance.Init();
        }

        return instance;
    }

    public static IniManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new IniManager();
                instance.Init();
            }
            return instance;
        }
    }
}
