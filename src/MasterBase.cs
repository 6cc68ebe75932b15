/*
 * Builds typed rows from CSV text: MasterTableBase splits it into lines, takes the first as
 * header, pairs each row's cells with the header names, and hands the pairs to a new T, whose
 * MasterBase.Load sets same-named properties by reflection.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public class MasterTableBase<T> where T : MasterBase, new()
{
    protected List<T> masters;

    /// <summary>
    /// Null until Load runs.
    /// </summary>
    public List<T> All { get { return masters; } }

    public void Load(TextAsset _text)
    {
        var text = _text.text;
        
        // CR removal and the appended newline leave an empty last line; it splits to one element
        // and ParseLine skips it.
        text = text.Trim().Replace("\r",string.Empty) + "\n";
        List<string> lines = new List<string>(text.Split('\n'));
        
        var headerElements = lines[0].Split(',');
        lines.RemoveAt(0);
        
        masters = new List<T>();
        foreach (var line in lines)
        {
            ParseLine(line, headerElements);
        }
    }

    private void ParseLine(string line, string[] headerElements)
    {
        var elements = line.Split(',');
        Debug.Log(elements.Length);
        // Any one-cell line is skipped, so a one-column table yields no rows.
        if (elements.Length == 1) return;
        if (elements.Length != headerElements.Length)
        {
            Debug.LogWarning(string.Format("can't load: {0}", line));
            return;
        }
        
        Dictionary<string, string> param = new Dictionary<string, string>();
        
        for (var i = 0; i < elements.Length; i++)
        {
            // Duplicate header names make Add throw.
            param.Add(headerElements[i], elements[i]);
        }
        
        var element = new T();
        element.Load(param);
        masters.Add(element);
    }
}

public class MasterBase
{
    public void Load(Dictionary<string, string> param)
    {
        foreach (var key in param.Keys)
        {
            SetField(key, param[key]);
        }
    }

    private void SetField(string key, string value)
    {
        // Each header must name an instance property of T; only int, string and double properties
        // are set, others are left as they are.
        var property = GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (property.PropertyType == typeof(int))
        {
            property.SetValue(this, int.Parse(value), null);
        }
        else if (property.PropertyType == typeof(string))
        {
            property.SetValue(this, value, null);
        }
        else if (property.PropertyType == typeof(double))
        {
            // Invariant culture, so "1.5" parses the same under every device locale.
            property.SetValue(this, double.Parse(value, CultureInfo.InvariantCulture), null);
        }
    }
}
