/*
 * Singleton that loads two word lists from config/BattleArmyName.txt and builds team names by
 * joining one word from each. Setup must run before GetName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Battle;

public class BattleArmyName : Singleton<BattleArmyName>
{
	int times;
	List<List<string>> nameList0 = new List<List<string>>();
	List<List<string>> nameList1 = new List<List<string>>();
	public BattleArmyName ()
	{
	}
	/// <summary>
	/// Waits in a loop until the WWW load finishes, then parses lines: "name0" or "name1" selects a
	/// list, "|" starts a new group in it, and any other line joins the latest group; a read error
	/// is logged and loading stops.
	/// </summary>
	public void Setup()
	{
		FileStream fs = null;
		StreamReader sr = null;
		try{
			string wwwStr = Driver.GetConfigPath("config/BattleArmyName.txt");
			WWW localFile = new WWW(wwwStr);
			while (true)
			{
				if (localFile.isDone)
				{
					MemoryStream ms = new MemoryStream(localFile.bytes);
					sr = new StreamReader(ms);
					break;
				}
			}
			string str = sr.ReadLine();
			List<List<string>> plist = null;
			List<string> ListItem = null;
			while(str!=null)
			{
				if(str == "name0")
					plist = nameList0;
				else if (str == "name1")
					plist = nameList1;
				else if(str == "|")
				{
					ListItem = new List<string>();
					plist.Add(ListItem);
				}
				else
				{
					ListItem.Add(str);
				}
				str = sr.ReadLine();
			}
		}
		catch(Exception e)
		{
			DebugUtil.LogError(e+" BattleArmyName.txt读取错误！！！");
		}
		finally
		{
			if(fs!=null)fs.Close();
			if(sr!=null)sr.Close();
		}
		
	}
	
	public string GetName()
	{
		// times picks the groups: calls 0, 1, 2 and 3 use name0 groups 0, 1, 0, 1 and name1 groups
		// 0, 0, 1, 1, so each list needs at least two groups.
		List<string> list0 = nameList0[(times % 2 < 1?0:1)];
		List<string> list1 = nameList1[(times % 4 < 2?0:1)];
		string n0 = list0[UnityEngine.Random.Range(0, list0.Count)];
		string n1 = list1[UnityEngine.Random.Range(0, list1.Count)];
		times++;
		return n0+n1;
	}
}
