/*
 * Holds storage capacity per level and goods id in ninety rows keyed "level:goodsId". Levels run
 * from 1 to 6, and each level has the fifteen ids S001 to S015. The table is built into a static
 * dictionary on the first call to Dic, Tem or Lis, and the same instance is reused afterwards. Tem
 * needs both parts to find one row, so Tem(2, "S007") looks up "2:S007". Lis with only a level
 * returns all fifteen rows of that level. The first key segment takes the same values, 1 to 6, as
 * the RepertoryTemplate keys, and the second takes the same ids as the
 * RepertoryGoodsSpriteTemplate keys.
 */
using System.Collections.Generic;
using System.Text;
using System;

using UnityEngine;

/// <summary>
/// 本类由TemplateBuilder打表工具自动生成
/// 仓库物品配置
/// </summary>
public class RepertoryGoodsTemplate {

	/// <summary>
	/// Two-segment key. The level comes first and the goods id second, for example "4:S010".
	/// Callers must supply the parts in that order.
	/// </summary>
	public string key;
	/// <summary>
	/// Capacity equals 5 times the level in every row: 5 at level 1, 10 at level 2 and so on up to
	/// 30 at level 6. Level 4 gives 4 × 5 = 20.
	/// </summary>
	public int Capacity;

	#region 初始化

	/// <summary>
	/// 数据库字典
	/// </summary>
	protected static Dictionary<string, RepertoryGoodsTemplate> msData = new Dictionary<string, RepertoryGoodsTemplate>();
	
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
	public static List<RepertoryGoodsTemplate> Lis(params object[] keys) {
        // Ensures the ninety rows exist before the scan below reads msData.
        Dic();
        
		string id = string.Empty;
        // Every argument gets a trailing ":". Lis(3) builds "3:", and Lis(3, "S001") builds
        // "3:S001:". An int and the string "3" give the same id, because only ToString is used.
        foreach (object key in keys) {
            id = id + key.ToString()+":";
        }

		List<RepertoryGoodsTemplate> temList = new List<RepertoryGoodsTemplate>();
		// Each stored key gets ":" appended before the prefix test. Worked example: Lis(3) keeps
		// the fifteen rows from "3:S001:" to "3:S015:", all with Capacity 15. Lis(2, "S004") keeps
		// only "2:S004:".
		foreach(KeyValuePair<string, RepertoryGoodsTemplate> kv in msData) {
			// The colon keeps levels from bleeding into each other: id "1:" can never match a key
			// that starts "10:" or "1S", only the level-1 rows.
			if((kv.Key.ToString()+":").StartsWith(id)) {
				temList.Add(kv.Value);
			}
		}
		
		return temList;
	}

	/// <summary>
	/// 返回全部数据字典,首次调用时初始化
	/// </summary>
    public static Dictionary<string, RepertoryGoodsTemplate> Dic() {
        // The flag is set before the rows are added, so the table is filled once per run. Add
        // throws if a key repeats, so each "level:goodsId" pair below must appear only once.
        if (!msIsInit) {
            msIsInit = true;
			RepertoryGoodsTemplate temp = null;
			
	        // Level 1 block: fifteen rows, S001 to S015, each with Capacity 5. Lis(1) returns
	        // exactly these.
	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S001";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S002";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S003";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S004";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S005";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S006";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S007";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S008";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S009";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S010";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S011";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S012";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S013";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S014";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "1:S015";
			temp.Capacity = 5;
			msData.Add(temp.key, temp);


	        // Level 2 block: the same fifteen ids with Capacity 10, twice the level-1 value.
	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S001";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S002";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S003";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S004";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S005";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S006";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S007";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S008";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S009";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S010";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S011";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S012";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S013";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S014";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "2:S015";
			temp.Capacity = 10;
			msData.Add(temp.key, temp);


	        // Level 3 block: Capacity 15 for every goods id. Tem(3, "S009") returns a row with
	        // Capacity 15.
	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S001";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S002";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S003";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S004";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S005";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S006";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S007";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S008";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S009";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S010";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S011";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S012";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S013";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S014";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "3:S015";
			temp.Capacity = 15;
			msData.Add(temp.key, temp);


	        // Level 4 block: Capacity 20 for each of the fifteen ids.
	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S001";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S002";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S003";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S004";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S005";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S006";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S007";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S008";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S009";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S010";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S011";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S012";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S013";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S014";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "4:S015";
			temp.Capacity = 20;
			msData.Add(temp.key, temp);


	        // Level 5 block: Capacity 25 for each of the fifteen ids.
	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S001";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S002";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S003";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S004";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S005";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S006";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S007";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S008";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S009";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S010";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S011";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S012";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S013";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S014";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "5:S015";
			temp.Capacity = 25;
			msData.Add(temp.key, temp);


	        // Level 6 block, the last one: Capacity 30. Any level above 6, such as Tem(7, "S001"),
	        // finds no key and returns null.
	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S001";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S002";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S003";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S004";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S005";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S006";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S007";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S008";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S009";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S010";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S011";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S012";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S013";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S014";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsTemplate();
			temp.key = "6:S015";
			temp.Capacity = 30;
			msData.Add(temp.key, temp);

        }
        // The same shared dictionary is returned on every call, so a caller that edits it changes
        // the capacities later lookups see.
        return msData;
    }

	/// <summary>
	/// 返回指定Keys的数据,多个key之间以":"连接
	/// 
	/// 单key示例 RepertoryGoodsTemplate.Tem("test")
	/// 
	/// 多key示例 RepertoryGoodsTemplate.Tem(1,"test")
	/// 
	/// 如果找不到对应数据,将返回null
	/// </summary>
	public static RepertoryGoodsTemplate Tem(params object[] keys) {
		Dic();
		// At least one argument is required, because keys[0] is read directly; an empty call
		// throws. Tem(4, "S010") builds "4" and then appends ":S010".
		StringBuilder keyBuilder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1) {
			for (int i = 1; i < keys.Length; i++) {
				keyBuilder.Append(":").Append(keys[i].ToString());
			}
		}
		
		RepertoryGoodsTemplate temp;
		
		// Exact match only. Tem(4, "S010") finds "4:S010" with Capacity 20, while Tem("S001")
		// alone returns null, because every key here carries a level prefix.
		if (msData.TryGetValue (keyBuilder.ToString (), out temp)) {
			return temp;
		}

		return null;
	}
	
	#endregion
}
