/// <summary>
/// AUTO GENERATE FROM XLS, DO NOT MODIFY OR IT MAY BE OVERWRITTEN
/// 基础装饰物
/// </summary>
using System;

using System.Collections.Generic;
using System.Text;

/// <summary>
/// Holds one decoration: a Coins price, a CoinsSale amount, an animation object and clip names, and
/// a Rotation flag. Dic fills a static table of 41 rows on first use. Lis and Tem read that table
/// with the same key rules as the other template classes, and the rows they return are shared
/// instances.
/// </summary>
public class DecorateTemplate
{
    public string key;	// 装饰ID  sc_dec_018_1
    public int Coins;	// 所需金币  10
    /// <summary>
    /// In all 41 rows CoinsSale is lower than Coins. Row 1 gives 70 − 60 = 10, and sc_dec_009 gives
    /// 200 − 170 = 30.
    /// </summary>
    public int CoinsSale;	// 返回金币  10
    /// <summary>
    /// AnimationGameObject is "dec" in every row.
    /// </summary>
    public string AnimationGameObject;	// 装饰所在动画对象
    /// <summary>
    /// Only sc_dec_008, sc_dec_014 and sc_dec_007 set AnimationIdle. Every other row leaves it
    /// empty.
    /// </summary>
    public string AnimationIdle;	// 装饰idle动画
    public string AnimationClick;	// 装饰点击动画
    /// <summary>
    /// Seven rows set this to true: sc_dec_028, the four fence rows, sc_dec_032 and sc_dec_033.
    /// </summary>
    public bool Rotation;	// 选中是否允许旋转
    /// <summary>
    /// Dictionary.Add throws on a repeated key. So a new decoration row needs a key not already
    /// used, or Dic stops partway through.
    /// </summary>
    protected static Dictionary<string, DecorateTemplate> msData = new Dictionary<string, DecorateTemplate>();
    protected static bool msIsInit = false;

	/// <summary>
	/// Matches whole colon-separated segments only. Lis() returns all 41 rows and
	/// Lis("sc_dec_018_1") returns one. Lis("sc_dec_018") returns none, because "sc_dec_018:" is
	/// not a prefix of "sc_dec_018_1:". Grouping rows by a shared name start therefore needs a loop
	/// over Dic, not Lis.
	/// </summary>
	public static List<DecorateTemplate> Lis(params object[] keys)
	{
        Dic();
		string stringKey = string.Empty;
		foreach(object key in keys)
		{
			stringKey += key.ToString() + ":";
		}
		List<DecorateTemplate> lis = new List<DecorateTemplate>();
		foreach(KeyValuePair<string, DecorateTemplate> kvp in msData)
		{
			if((kvp.Key.ToString()+":").StartsWith(stringKey))
			lis.Add(kvp.Value);
		}
		return lis;
	}
    /// <summary>
    /// Fills the table on the first call and returns the same dictionary on every call after that.
    /// Rows 1 to 23 rise in Coins from 70 to 950, never dropping. Row 24 falls back to 90, so
    /// insertion position is not price order.
    /// </summary>
    public static Dictionary<string, DecorateTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set before the first Add, so a fill that throws partway is not retried
            // by later calls.
            msIsInit = true;
            DecorateTemplate tmp;
			// -------1-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_018_1";
			tmp.Coins = 70;
			tmp.CoinsSale = 60;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			// Some clip names are built from the key, such as "dec_018_1_jump", while others equal
			// the key itself, such as "sc_dec_010".
			tmp.AnimationClick = "dec_018_1_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------2-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_018_2";
			tmp.Coins = 80;
			tmp.CoinsSale = 70;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_018_2_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------3-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_018_3";
			tmp.Coins = 90;
			tmp.CoinsSale = 80;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_018_3_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------4-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_010";
			tmp.Coins = 110;
			tmp.CoinsSale = 90;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			// Here AnimationClick is the key string itself, not a "_jump" name.
			tmp.AnimationClick = "sc_dec_010";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------5-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_009";
			tmp.Coins = 200;
			tmp.CoinsSale = 170;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			// This is the only clip name ending in "_open". The gap is 200 − 170 = 30.
			tmp.AnimationClick = "sc_dec_009_open";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------6-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_016";
			tmp.Coins = 240;
			tmp.CoinsSale = 200;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_016_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------7-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_008";
			tmp.Coins = 260;
			tmp.CoinsSale = 220;
			tmp.AnimationGameObject = "dec";
			// This is one of the three rows with an idle clip. Its idle name is the key string,
			// and its click clip is a separate "_jump" name.
			tmp.AnimationIdle = "sc_dec_008";
			tmp.AnimationClick = "dec_008_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------8-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_014";
			tmp.Coins = 300;
			tmp.CoinsSale = 260;
			tmp.AnimationGameObject = "dec";
			// This idle clip name does not follow the key pattern the way the other two idle names
			// do.
			tmp.AnimationIdle = "dec_014_bird";
			tmp.AnimationClick = "dec_014_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------9-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_023";
			tmp.Coins = 320;
			tmp.CoinsSale = 280;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_023_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------10-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_005";
			tmp.Coins = 380;
			tmp.CoinsSale = 320;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "sc_dec_005";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------11-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_020";
			tmp.Coins = 400;
			tmp.CoinsSale = 340;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_020_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------12-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_028";
			// sc_dec_028 has the same 400 and 340 as sc_dec_020, but it is the first row with
			// Rotation true.
			tmp.Coins = 400;
			tmp.CoinsSale = 340;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_028_jump";
			tmp.Rotation = true;
			msData.Add(tmp.key, tmp);
			// -------13-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_017";
			tmp.Coins = 440;
			tmp.CoinsSale = 380;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_017_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------14-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_024";
			tmp.Coins = 450;
			tmp.CoinsSale = 380;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_024_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------15-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_019";
			tmp.Coins = 460;
			tmp.CoinsSale = 390;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_019_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------16-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_027";
			tmp.Coins = 500;
			tmp.CoinsSale = 440;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_027_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------17-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_031";
			tmp.Coins = 550;
			tmp.CoinsSale = 500;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "sc_dec_031";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------18-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_012";
			tmp.Coins = 600;
			tmp.CoinsSale = 550;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "sc_dec_012";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------19-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_011";
			tmp.Coins = 660;
			tmp.CoinsSale = 600;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "sc_dec_011";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------20-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_007";
			tmp.Coins = 700;
			tmp.CoinsSale = 650;
			tmp.AnimationGameObject = "dec";
			// This is the third and last row with an idle clip, which is the key with "_normal"
			// appended.
			tmp.AnimationIdle = "sc_dec_007_normal";
			tmp.AnimationClick = "sc_dec_007_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------21-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_030";
			tmp.Coins = 750;
			tmp.CoinsSale = 700;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "sc_dec_030";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------22-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_026";
			tmp.Coins = 850;
			tmp.CoinsSale = 800;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_026_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------23-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_029";
			// sc_dec_029 has the highest Coins in the table at 950, with a gap of 950 − 900 = 50.
			tmp.Coins = 950;
			tmp.CoinsSale = 900;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "sc_dec_029";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------24-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_flower_02";
			tmp.Coins = 90;
			tmp.CoinsSale = 80;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			// AnimationClick is empty in 16 rows: the three flowers, four floors, four fences,
			// sc_dec_032, sc_dec_033 and the three trees.
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------25-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_flower_01";
			tmp.Coins = 80;
			tmp.CoinsSale = 70;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------26-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_022";
			tmp.Coins = 100;
			tmp.CoinsSale = 90;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "dec_022_jump";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------27-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_015";
			tmp.Coins = 100;
			tmp.CoinsSale = 90;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "sc_dec_015";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------28-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_floor_01";
			// sc_dec_floor_01 has the lowest Coins in the table. Its gap is 50 − 40 = 10.
			tmp.Coins = 50;
			tmp.CoinsSale = 40;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------29-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_floor_02";
			tmp.Coins = 60;
			tmp.CoinsSale = 50;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------30-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_floor_03";
			tmp.Coins = 60;
			tmp.CoinsSale = 50;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------31-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_floor_04";
			tmp.Coins = 70;
			tmp.CoinsSale = 60;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------32-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_fence_01";
			tmp.Coins = 100;
			tmp.CoinsSale = 90;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			// The fence gaps run 100 − 90 = 10, 120 − 100 = 20, 150 − 120 = 30 and 160 − 140 = 20.
			// All four fence rows allow rotation.
			tmp.Rotation = true;
			msData.Add(tmp.key, tmp);
			// -------33-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_fence_02";
			tmp.Coins = 120;
			tmp.CoinsSale = 100;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = true;
			msData.Add(tmp.key, tmp);
			// -------34-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_fence_03";
			tmp.Coins = 150;
			tmp.CoinsSale = 120;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = true;
			msData.Add(tmp.key, tmp);
			// -------35-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_fence_04";
			tmp.Coins = 160;
			tmp.CoinsSale = 140;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = true;
			msData.Add(tmp.key, tmp);
			// -------36-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_flower_03";
			tmp.Coins = 90;
			tmp.CoinsSale = 80;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------37-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_032";
			// sc_dec_032 and sc_dec_033 share 680 and 620, a gap of 60. Both rotate, and neither
			// has any clip.
			tmp.Coins = 680;
			tmp.CoinsSale = 620;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = true;
			msData.Add(tmp.key, tmp);
			// -------38-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_033";
			tmp.Coins = 680;
			tmp.CoinsSale = 620;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = true;
			msData.Add(tmp.key, tmp);
			// -------39-------
			tmp = new DecorateTemplate();
			// The three tree rows all use 200 and 170. They are added as 01, 03, 02, and Tem finds
			// each one by its exact key whatever the insertion order.
			tmp.key = "sc_dec_tree_01";
			tmp.Coins = 200;
			tmp.CoinsSale = 170;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------40-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_tree_03";
			tmp.Coins = 200;
			tmp.CoinsSale = 170;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
			// -------41-------
			tmp = new DecorateTemplate();
			tmp.key = "sc_dec_tree_02";
			tmp.Coins = 200;
			tmp.CoinsSale = 170;
			tmp.AnimationGameObject = "dec";
			tmp.AnimationIdle = "";
			tmp.AnimationClick = "";
			tmp.Rotation = false;
			msData.Add(tmp.key, tmp);
        }
        return msData;
    }
    /// <summary>
    /// Joins the arguments with ":" and looks up that exact key, so Tem("sc_dec_016") returns that
    /// row and an unknown key returns null. keys[0] throws when called with no arguments.
    /// </summary>
    public static DecorateTemplate Tem(params object[] keys)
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
		DecorateTemplate tmpInstance;
		if(msData.TryGetValue(stringKey.ToString(), out tmpInstance))
		{
			return tmpInstance;
		}
		return null;
	}
}
