/*
 * Turns bracketed, comma-separated template text into arrays and lists: one level, a grid of rows,
 * or nested lists to a chosen depth. Each parser strips the outer delimiters by position before
 * splitting, so input is expected to start and end with them.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class TemplateUtil
{
    /// <summary>
    /// "[1,2,3]" gives {"1","2","3"}; null or empty input gives null.
    /// </summary>
    public static string[] ParseFieldToArray(string raw)
    {
        if (string.IsNullOrEmpty(raw))
        {
            return null;
        }
        string value = raw.Substring(1, raw.Length - 2);
        return value.Split(new char[] { ',' });

    }

    /// <summary>
    /// Unlike ParseFieldToArray, returns an empty list for null, empty or under-3-character text,
    /// so callers never get null.
    /// </summary>
    public static List<string> ParseFieldToList(string raw)
    {
        List<string> l = new List<string>();
        if (string.IsNullOrEmpty(raw) || raw.Length < 3)
        {
            return l;
        }
        string value = raw.Substring(1, raw.Length - 2);
        string[] values = value.Split(new char[] { ',' });
        for (int i = 0; i < values.Length; i++)
        {
            l.Add(values[i]);
        }
        return l;
    }
    /// <summary>
    /// "{{1,2},{3,4}}" loses two characters at each end, leaving "1,2},{3,4", which splits into
    /// rows "1,2" and "3,4" for a 2 by 2 array; the column count comes from the first row, so
    /// shorter later rows leave null cells.
    /// </summary>
    public static string[,] ParseFieldTo2DArray(string raw)
    {
        if (string.IsNullOrEmpty(raw) || raw.Length < 4)
        {
            return null;
        }
        string value = raw.Substring(2, raw.Length - 4);
        string[] strLine = Regex.Split(value, "},{");
        string[,] ret = null;
        for (int i = 0; i < strLine.Length; i++)
        {
            string str = strLine[i];
            string[] column = str.Split(new char[] { ',' });
            if (ret == null)
            {
                ret = new string[strLine.Length, column.Length];
            }
            for (int j = 0; j < column.Length; j++)
            {
                ret[i, j] = column[j];
            }
        }

        return ret;
    }


    /// <summary>
    /// Same split as ParseFieldTo2DArray, but each row keeps its own length; input under 4
    /// characters gives an empty list.
    /// </summary>
    public static List<string[]> ParseFieldTo2DList(string raw)
    {
        List<string[]> l = new List<string[]>();
        if (string.IsNullOrEmpty(raw) || raw.Length < 4)
        {
            return l;
        }
        string value = raw.Substring(2, raw.Length - 4);
        string[] rowValue = Regex.Split(value, "},{");
        foreach (string str in rowValue)
        {
            string[] column = str.Split(new char[] { ',' });
            l.Add(column);
        }

        return l;
    }

    /// <summary>
    /// Splits on commas only at nesting depth 0 and, while layer stays above 1, parses bracketed
    /// items again; "[1,[2,3]]" with layer 2 gives "1" and a list of "2" and "3". Returns null when
    /// no opening or closing bracket exists.
    /// </summary>
    public static List<object> ParseFiledToObject(string raw, int layer)
    {
        // Min picks the earlier opening bracket; if either kind is absent Min is -1, so Max takes
        // the one that exists.
        int start = Mathf.Min(raw.IndexOf('['), raw.IndexOf('{'));
        if (start == -1) start = Mathf.Max(raw.IndexOf('['), raw.IndexOf('{'));
        int end = Mathf.Max(raw.LastIndexOf(']'), raw.LastIndexOf('}'));
        if (start == -1 || end == -1)
        {
            return null;
        }
        raw = raw.Substring(start + 1, end - (start + 1));
        List<object> o = new List<object>();
        char[] chars = raw.ToCharArray();
        int length = chars.Length;
        int i;
        int count = 0;
        int prev = -1;
        char curr = ' ';
        for (i = 0; i < length; i++)
        {
            curr = chars[i];
            if (curr == '[' || curr == '{')
            {
                count++;
            }
            if (curr == ']' || curr == '}')
            {
                count--;
            }
            if (curr == ',' && count == 0)
            {
                o.Add(raw.Substring(prev + 1, i - (prev + 1)));
                prev = i;
            }
        }
        o.Add(raw.Substring(prev + 1));
        layer--;
        if (layer <= 0)
        {
            return o;
        }
        else
        {
            List<object> temp = o;
            o = new List<object>();
            foreach (string s in temp)
            {
                if (!s.Contains("[") && !s.Contains("{"))
                {
                    o.Add(s);
                }
                else
                {
                    o.Add(ParseFiledToObject(s, layer));
                }
            }
            return o;
        }

    }
}
