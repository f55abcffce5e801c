/*
 * Holds a fixed feed table of twelve rows, four each keyed "Pig:n", "Cow:n" and "Sheep:n" for n
 * from 1 to 4, and builds it in memory the first time any lookup runs. Dic fills the shared static
 * dictionary once and hands back that same instance on every call. Tem joins its arguments with
 * ":" and looks up one exact key. Lis returns every row whose key begins with the joined
 * arguments. Tem and Lis both call Dic first, so no separate setup call is needed.
 */
using System.Collections.Generic;
using System.Text;
using System;

using UnityEngine;

/// <summary>
/// 本类由TemplateBuilder打表工具自动生成
/// 饲料配置数据
/// </summary>
public class P010FeedTemplate {

	/// <summary>
	/// Composite lookup key such as "Cow:3"; Tem("Cow", 3) rebuilds exactly this string to find the
	/// row.
	/// </summary>
	public string key;
	/// <summary>
	/// Crop counts for this row. In every row three of the five counts are set, two to 2 and one to
	/// 3, so they sum to 7; the other two are 0.
	/// </summary>
	public int Corn;
	public int Carrot;
	public int Wheat;
	public int Apple;
	public int Potato;
	/// <summary>
	/// Goods id that matches a key in RepertoryGoodsSpriteTemplate: S014 on Pig rows, S015 on Cow
	/// rows and S013 on Sheep rows. GoodsCount is 1 and Coins is 60 in every row.
	/// </summary>
	public string GoodsId;
	public int GoodsCount;
	public int Coins;

	#region 初始化

	/// <summary>
	/// 数据库字典
	/// </summary>
	protected static Dictionary<string, P010FeedTemplate> msData = new Dictionary<string, P010FeedTemplate>();
	
	/// <summary>
	/// 是否已初始化数据库
	/// </summary>
	protected static bool msIsInit = false;

	#endregion

	#region 数据库访问api
	
	/// <summary>
	/// 返回指定Keys的数据列表.
	/// 如果找不到对应数据,将返回空的链表
	/// </summary>
	public static List<P010FeedTemplate> Lis(params object[] keys) {
        // Calling Dic first guarantees that msData is filled before it is scanned, even if this is
        // the first access to the table.
        Dic();
        
		string id = string.Empty;
        // Each argument is followed by ":", so Lis("Pig") yields "Pig:" and Lis("Pig", 2) yields
        // "Pig:2:". With no arguments id stays empty, and every row matches.
        foreach (object key in keys) {
            id = id + key.ToString()+":";
        }

		List<P010FeedTemplate> temList = new List<P010FeedTemplate>();
		// Linear scan over all rows. Appending ":" to each stored key lets a complete key match as
		// well: called as Lis("Pig", 1), the stored key becomes "Pig:1:", which starts with the id
		// "Pig:1:".
		foreach(KeyValuePair<string, P010FeedTemplate> kv in msData) {
			if((kv.Key.ToString()+":").StartsWith(id)) {
				temList.Add(kv.Value);
			}
		}
		
		return temList;
	}

	/// <summary>
	/// 返回全部数据字典,首次调用时初始化
	/// </summary>
    public static Dictionary<string, P010FeedTemplate> Dic() {
        // msIsInit is raised before the rows are added, so later calls skip straight to the
        // return. Dictionary.Add throws on a repeated key, so every key written below must be
        // distinct.
        if (!msIsInit) {
            msIsInit = true;
			P010FeedTemplate temp = null;
			
	        temp = new P010FeedTemplate();
			temp.key = "Pig:1";
			temp.Corn = 2;
			temp.Carrot = 2;
			temp.Wheat = 3;
			temp.Apple = 0;
			temp.Potato = 0;
			temp.GoodsId = "S014";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Pig:2";
			temp.Corn = 0;
			temp.Carrot = 3;
			temp.Wheat = 2;
			temp.Apple = 0;
			temp.Potato = 2;
			temp.GoodsId = "S014";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Pig:3";
			temp.Corn = 0;
			temp.Carrot = 2;
			temp.Wheat = 0;
			temp.Apple = 3;
			temp.Potato = 2;
			temp.GoodsId = "S014";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Pig:4";
			temp.Corn = 3;
			temp.Carrot = 0;
			temp.Wheat = 2;
			temp.Apple = 2;
			temp.Potato = 0;
			temp.GoodsId = "S014";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Cow:1";
			temp.Corn = 2;
			temp.Carrot = 0;
			temp.Wheat = 3;
			temp.Apple = 0;
			temp.Potato = 2;
			temp.GoodsId = "S015";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Cow:2";
			temp.Corn = 0;
			temp.Carrot = 3;
			temp.Wheat = 0;
			temp.Apple = 2;
			temp.Potato = 2;
			temp.GoodsId = "S015";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Cow:3";
			temp.Corn = 3;
			temp.Carrot = 0;
			temp.Wheat = 2;
			temp.Apple = 2;
			temp.Potato = 0;
			temp.GoodsId = "S015";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Cow:4";
			temp.Corn = 0;
			temp.Carrot = 2;
			temp.Wheat = 2;
			temp.Apple = 0;
			temp.Potato = 3;
			temp.GoodsId = "S015";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Sheep:1";
			temp.Corn = 0;
			temp.Carrot = 2;
			temp.Wheat = 2;
			temp.Apple = 0;
			temp.Potato = 3;
			temp.GoodsId = "S013";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Sheep:2";
			temp.Corn = 2;
			temp.Carrot = 0;
			temp.Wheat = 3;
			temp.Apple = 0;
			temp.Potato = 2;
			temp.GoodsId = "S013";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Sheep:3";
			temp.Corn = 3;
			temp.Carrot = 0;
			temp.Wheat = 2;
			temp.Apple = 2;
			temp.Potato = 0;
			temp.GoodsId = "S013";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);


	        temp = new P010FeedTemplate();
			temp.key = "Sheep:4";
			temp.Corn = 0;
			temp.Carrot = 2;
			temp.Wheat = 2;
			temp.Apple = 3;
			temp.Potato = 0;
			temp.GoodsId = "S013";
			temp.GoodsCount = 1;
			temp.Coins = 60;
			msData.Add(temp.key, temp);

        }
        // The live shared dictionary is returned, not a copy, so any change a caller makes to it
        // is seen by later Tem and Lis calls.
        return msData;
    }

	/// <summary>
	/// 返回指定Keys的数据,多个key之间以":"连接
	/// 
	/// 单key示例 P010FeedTemplate.Tem("test")
	/// 
	/// 多key示例 P010FeedTemplate.Tem(1,"test")
	/// 
	/// 如果找不到对应数据,将返回null
	/// </summary>
	public static P010FeedTemplate Tem(params object[] keys) {
		Dic();
		// At least one key is required. keys[0] is read unconditionally, so a call with no
		// arguments throws, and a null element throws when ToString is called on it.
		StringBuilder keyBuilder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1) {
			for (int i = 1; i < keys.Length; i++) {
				keyBuilder.Append(":").Append(keys[i].ToString());
			}
		}
		
		P010FeedTemplate temp;
		
		// Exact, case-sensitive match on the joined string. Tem("Sheep", 2) looks up "Sheep:2";
		// Tem("sheep", 2) or Tem("Sheep") finds nothing and returns null.
		if (msData.TryGetValue (keyBuilder.ToString (), out temp)) {
			return temp;
		}

		return null;
	}
	
	#endregion
}
