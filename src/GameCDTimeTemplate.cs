/// <summary>
/// AUTO GENERATE FROM XLS, DO NOT MODIFY OR IT MAY BE OVERWRITTEN
/// 各采集设备冷却时间表
/// </summary>
using System;

using System.Collections.Generic;
using System.Text;

/// <summary>
/// Maps a key to a CDTime value. The field comment gives the value in seconds. Dic fills the table
/// once on first use, and Lis and Tem read it.
/// </summary>
public class GameCDTimeTemplate
{
    public string key;	// 小游戏id  1
    public int CDTime;	// 动物冷却时间（秒）  300

    protected static Dictionary<string, GameCDTimeTemplate> msData = new Dictionary<string, GameCDTimeTemplate>();
    protected static bool msIsInit = false;

	/// <summary>
	/// Only whole keys match. Lis("Pig") builds "Pig:" and finds nothing, so gathering all Pig rows
	/// means scanning Dic for keys that start with "Pig".
	/// </summary>
	public static List<GameCDTimeTemplate> Lis(params object[] keys)
	{
        Dic();
		string stringKey = string.Empty;
		foreach(object key in keys)
		{
			stringKey += key.ToString() + ":";
		}
		List<GameCDTimeTemplate> lis = new List<GameCDTimeTemplate>();
		foreach(KeyValuePair<string, GameCDTimeTemplate> kvp in msData)
		{
			if((kvp.Key.ToString()+":").StartsWith(stringKey))
			lis.Add(kvp.Value);
		}
		return lis;
	}
    public static Dictionary<string, GameCDTimeTemplate> Dic()
    {
        if (!msIsInit)
        {
            msIsInit = true;
            GameCDTimeTemplate tmp;
			// -------1-------
			tmp = new GameCDTimeTemplate();
			// These nine keys are the same strings as rows 1 to 9 of BuildPopupTaskTemplate. P006,
			// P009 and P010 have no row here, so Tem returns null for them.
			tmp.key = "PigP001";
			// All nine rows use 300, which is 300 / 60 = 5 minutes if read as seconds.
			tmp.CDTime = 300;
			msData.Add(tmp.key, tmp);
			// -------2-------
			tmp = new GameCDTimeTemplate();
			tmp.key = "PigP002";
			tmp.CDTime = 300;
			msData.Add(tmp.key, tmp);
			// -------3-------
			tmp = new GameCDTimeTemplate();
			tmp.key = "PigP003";
			tmp.CDTime = 300;
			msData.Add(tmp.key, tmp);
			// -------4-------
			tmp = new GameCDTimeTemplate();
			tmp.key = "SheepP004";
			tmp.CDTime = 300;
			msData.Add(tmp.key, tmp);
			// -------5-------
			tmp = new GameCDTimeTemplate();
			tmp.key = "SheepP002";
			tmp.CDTime = 300;
			msData.Add(tmp.key, tmp);
			// -------6-------
			tmp = new GameCDTimeTemplate();
			tmp.key = "SheepP003";
			tmp.CDTime = 300;
			msData.Add(tmp.key, tmp);
			// -------7-------
			tmp = new GameCDTimeTemplate();
			tmp.key = "CowP005";
			tmp.CDTime = 300;
			msData.Add(tmp.key, tmp);
			// -------8-------
			tmp = new GameCDTimeTemplate();
			tmp.key = "CowP002";
			tmp.CDTime = 300;
			msData.Add(tmp.key, tmp);
			// -------9-------
			tmp = new GameCDTimeTemplate();
			tmp.key = "CowP003";
			tmp.CDTime = 300;
			msData.Add(tmp.key, tmp);
        }
        return msData;
    }
    /// <summary>
    /// Looks up the arguments joined with ":" as an exact key. Tem("CowP005") returns 300 through
    /// CDTime, while Tem("P006") returns null, so callers must check for null before reading
    /// CDTime.
    /// </summary>
    public static GameCDTimeTemplate Tem(params object[] keys)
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
		GameCDTimeTemplate tmpInstance;
		if(msData.TryGetValue(stringKey.ToString(), out tmpInstance))
		{
			return tmpInstance;
		}
		return null;
	}
}
