/*
 * Keeps a list of banned words read from config/FilterWords.txt and masks them in text. Setup must
 * run before Filter, which replaces each occurrence of every non-empty word with one, two or three
 * asterisks depending on the word's length.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Battle;

public class WordsFilter : Singleton<WordsFilter>
{
    private List<string> words;

    public WordsFilter() { }

    public void Setup()
    {
        words = new List<string>();

        FileStream fs = null;
        StreamReader sr = null;
        try
        {
			string configPath = Driver.GetConfigPath("config/FilterWords.txt");
			WWW www = new WWW(configPath);
			// Loops until the WWW request completes, then reads its bytes one word per line.
			while (true)
			{
				if (www.isDone)
				{
					MemoryStream ms = new MemoryStream(www.bytes);
					sr = new StreamReader(ms);
					break;
				}
			}

            string s = sr.ReadLine();
            while (s != null)
            {
                words.Add(s);
                s = sr.ReadLine();
            }
        }
        catch (Exception ex)
        {
            DebugUtil.LogError("敏感词文件读取错误！！！");
        }
        finally
        {
            if (fs != null)
                fs.Close();

            if (sr != null)
                sr.Close();
        }
    }

    public string Filter(string value)
    {
        string word;
        for (int i = 0, max = words.Count; i < max; i++)
        {
            word = words[i];

            // Words are applied in file order, so an earlier replacement can remove a later word's
            // match. Example: "abcd" becomes "***", "ab" becomes "**", "a" becomes "*".
            if (word.Length > 0 && value.IndexOf(word) > -1)
            {
                if (word.Length > 2)
                {
                    value = value.Replace(word, "***");
                }
                else if (word.Length > 1)
                {
                    value = value.Replace(word, "**");
                }
                else
                {
                    value = value.Replace(word, "*");
                }
            }
        }
        return value;
    }
}
