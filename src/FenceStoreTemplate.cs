/// <summary>
/// AUTO GENERATE FROM XLS, DO NOT MODIFY OR IT MAY BE OVERWRITTEN
/// 装饰围栏
/// </summary>
using System;

using System.Collections.Generic;
using System.Text;

/// <summary>
/// Maps each dressup key to a Coins price. Each row holds only the key and the price. Dic fills the
/// table once, and Lis and Tem read it.
/// </summary>
public class FenceStoreTemplate
{
    public string key;	// 装饰ID  sc_dec_018_1
    public int Coins;	// 所需金币  10

    /// <summary>
    /// This static table is shared by all callers, and the rows in it are the same instances every
    /// time.
    /// </summary>
    protected static Dictionary<string, FenceStoreTemplate> msData = new Dictionary<string, FenceStoreTemplate>();
    protected static bool msIsInit = false;

	/// <summary>
	/// The arguments form a colon-ended prefix that must match whole segments. Lis("sc_dressup_01")
	/// returns one row, but Lis("sc_dressup") returns none, because "sc_dressup:" is not a prefix
	/// of "sc_dressup_01:".
	/// </summary>
	public static List<FenceStoreTemplate> Lis(params object[] keys)
	{
        Dic();
		string stringKey = string.Empty;
		foreach(object key in keys)
		{
			stringKey += key.ToString() + ":";
		}
		List<FenceStoreTemplate> lis = new List<FenceStoreTemplate>();
		foreach(KeyValuePair<string, FenceStoreTemplate> kvp in msData)
		{
			if((kvp.Key.ToString()+":").StartsWith(stringKey))
			lis.Add(kvp.Value);
		}
		return lis;
	}
    public static Dictionary<string, FenceStoreTemplate> Dic()
    {
        if (!msIsInit)
        {
            msIsInit = true;
            FenceStoreTemplate tmp;
			// -------1-------
			tmp = new FenceStoreTemplate();
			tmp.key = "sc_dressup_01";
			// This row's price is 0, the lowest in the table, so a caller reading Coins gets 0 for
			// it.
			tmp.Coins = 0;
			msData.Add(tmp.key, tmp);
			// -------2-------
			tmp = new FenceStoreTemplate();
			tmp.key = "sc_dressup_02";
			// From here the prices rise 600, 800, 1000, 1200, 1500, 1800, 2000. The steps are 200,
			// 200, 200, 300, 300 and 200.
			tmp.Coins = 600;
			msData.Add(tmp.key, tmp);
			// -------3-------
			tmp = new FenceStoreTemplate();
			tmp.key = "sc_dressup_03";
			tmp.Coins = 800;
			msData.Add(tmp.key, tmp);
			// -------4-------
			tmp = new FenceStoreTemplate();
			tmp.key = "sc_dressup_04";
			tmp.Coins = 1000;
			msData.Add(tmp.key, tmp);
			// -------5-------
			tmp = new FenceStoreTemplate();
			tmp.key = "sc_dressup_05";
			tmp.Coins = 1200;
			msData.Add(tmp.key, tmp);
			// -------6-------
			tmp = new FenceStoreTemplate();
			tmp.key = "sc_dressup_06";
			tmp.Coins = 1500;
			msData.Add(tmp.key, tmp);
			// -------7-------
			tmp = new FenceStoreTemplate();
			tmp.key = "sc_dressup_07";
			tmp.Coins = 1800;
			msData.Add(tmp.key, tmp);
			// -------8-------
			tmp = new FenceStoreTemplate();
			tmp.key = "sc_dressup_08";
			tmp.Coins = 2000;
			msData.Add(tmp.key, tmp);
        }
        return msData;
    }
    /// <summary>
    /// Exact lookup on the arguments joined with ":". It returns null for a missing key and throws
    /// with no arguments.
    /// </summary>
    public static FenceStoreTemplate Tem(params object[] keys)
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
		FenceStoreTemplate tmpInstance;
		if(msData.TryGetValue(stringKey.ToString(), out tmpInstance))
		{
			return tmpInstance;
		}
		return null;
	}
}
