/// <summary>
/// AUTO GENERATE FROM XLS, DO NOT MODIFY OR IT MAY BE OVERWRITTEN
/// 处理小游戏具体数据
/// </summary>
using System;

using System.Collections.Generic;
using System.Text;

/// <summary>
/// Holds one popup button row, and through its static members a fixed table of twelve rows. Every
/// lookup calls Dic first, so the table is filled on first use. Callers get the same shared
/// instances, so changing a field on a returned row changes it for every later lookup.
/// </summary>
public class BuildPopupTaskTemplate
{
    public string key;	// 点击对应按钮id  1
    public string SpriteName;	// 按钮图片  but_use
    public string GameName;	// 小游戏的名字  P001
    public string GameParam;	// 游戏所用的特殊参数（无意义）

    /// <summary>
    /// Lis, Dic and Tem all share this table. Dictionary.Add throws on a repeated key, so every key
    /// written in Dic must be unique.
    /// </summary>
    protected static Dictionary<string, BuildPopupTaskTemplate> msData = new Dictionary<string, BuildPopupTaskTemplate>();
    protected static bool msIsInit = false;

	/// <summary>
	/// Returns each row whose key plus ":" starts with the arguments, each argument followed by
	/// ":". With no arguments the prefix is empty and matches every row. No key here contains ":",
	/// so one argument matches only an identical key. Lis("PigP001") builds "PigP001:" and finds
	/// that row, but Lis("Pig") builds "Pig:" and finds none.
	/// </summary>
	public static List<BuildPopupTaskTemplate> Lis(params object[] keys)
	{
        Dic();
		string stringKey = string.Empty;
		foreach(object key in keys)
		{
			stringKey += key.ToString() + ":";
		}
		List<BuildPopupTaskTemplate> lis = new List<BuildPopupTaskTemplate>();
		foreach(KeyValuePair<string, BuildPopupTaskTemplate> kvp in msData)
		{
			if((kvp.Key.ToString()+":").StartsWith(stringKey))
			lis.Add(kvp.Value);
		}
		return lis;
	}
    public static Dictionary<string, BuildPopupTaskTemplate> Dic()
    {
        // msIsInit is set before the first Add, so a later call skips the fill even if an earlier
        // one stopped partway.
        if (!msIsInit)
        {
            msIsInit = true;
            BuildPopupTaskTemplate tmp;
			// -------1-------
			tmp = new BuildPopupTaskTemplate();
			// In rows 1 to 9 the key is GameParam followed by GameName, so "Pig" + "P001" gives
			// "PigP001". Rows 10 to 12 use GameName alone as the key.
			tmp.key = "PigP001";
			tmp.SpriteName = "but_cure";
			tmp.GameName = "P001";
			tmp.GameParam = "Pig";
			msData.Add(tmp.key, tmp);
			// -------2-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "PigP002";
			tmp.SpriteName = "but_clean";
			tmp.GameName = "P002";
			tmp.GameParam = "Pig";
			msData.Add(tmp.key, tmp);
			// -------3-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "PigP003";
			tmp.SpriteName = "but_feeding";
			tmp.GameName = "P003";
			tmp.GameParam = "Pig";
			msData.Add(tmp.key, tmp);
			// -------4-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "SheepP004";
			tmp.SpriteName = "but_shearing";
			tmp.GameName = "P004";
			tmp.GameParam = "Sheep";
			msData.Add(tmp.key, tmp);
			// -------5-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "SheepP002";
			tmp.SpriteName = "but_clean";
			tmp.GameName = "P002";
			tmp.GameParam = "Sheep";
			msData.Add(tmp.key, tmp);
			// -------6-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "SheepP003";
			tmp.SpriteName = "but_feeding";
			tmp.GameName = "P003";
			tmp.GameParam = "Sheep";
			msData.Add(tmp.key, tmp);
			// -------7-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "CowP005";
			tmp.SpriteName = "but_milking";
			tmp.GameName = "P005";
			tmp.GameParam = "Cow";
			msData.Add(tmp.key, tmp);
			// -------8-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "CowP002";
			tmp.SpriteName = "but_clean";
			tmp.GameName = "P002";
			tmp.GameParam = "Cow";
			msData.Add(tmp.key, tmp);
			// -------9-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "CowP003";
			tmp.SpriteName = "but_feeding";
			tmp.GameName = "P003";
			tmp.GameParam = "Cow";
			msData.Add(tmp.key, tmp);
			// -------10-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "P006";
			tmp.SpriteName = "but_plant";
			tmp.GameName = "P006";
			tmp.GameParam = "";
			msData.Add(tmp.key, tmp);
			// -------11-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "P009";
			tmp.SpriteName = "but_bread";
			tmp.GameName = "P009";
			// This value is colon separated like a compound key, but it is stored as a single
			// string and is not split here.
			tmp.GameParam = "1:2:3:4:5:6";
			msData.Add(tmp.key, tmp);
			// -------12-------
			tmp = new BuildPopupTaskTemplate();
			tmp.key = "P010";
			tmp.SpriteName = "but_feeding";
			tmp.GameName = "P010";
			tmp.GameParam = "Pig:Sheep:Cow";
			msData.Add(tmp.key, tmp);
        }
        return msData;
    }
    /// <summary>
    /// Joins the arguments with ":" and looks up that exact key, returning null if it is missing.
    /// Tem("PigP001") finds row 1, but Tem("Pig", "P001") builds "Pig:P001" and returns null. With
    /// no arguments, keys[0] throws, and a null argument throws on ToString.
    /// </summary>
    public static BuildPopupTaskTemplate Tem(params object[] keys)
    {
		Dic();
		StringBuilder stringKey = new StringBuilder(keys[0].ToString());
		if(keys.Length > 1)
		{
			for(int i = 1; i < keys.Length; i++)
			{
				stringKey.Append(":").Append(keys[i].ToString());
			}
		}
		BuildPopupTaskTemplate tmpInstance;
		if(msData.TryGetValue(stringKey.ToString(), out tmpInstance))
		{
			return tmpInstance;
		}
		return null;
	}
}
