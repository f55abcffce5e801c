/*
 * Maps goods ids S001 to S015 to a sprite name, a scale and a starting count, loaded into a static
 * dictionary on first use. Dic fills the table once and returns the shared instance. Tem returns
 * the row for one exact id, or null if there is none. Lis returns the rows whose key begins with
 * the joined arguments. The same fifteen ids form the second segment of the RepertoryGoodsTemplate
 * keys, and the GoodsId values in P010FeedTemplate point at S013 to S015 here.
 */
using System.Collections.Generic;
using System.Text;
using System;

using UnityEngine;

/// <summary>
/// 本类由TemplateBuilder打表工具自动生成
/// </summary>
public class RepertoryGoodsSpriteTemplate {

	public string key;
	public string SpriteName;
	/// <summary>
	/// Scale is kept as text in the form "(1, 1, 1)", and every row holds that same value. Nothing
	/// in this class parses it, so the reader must turn it into numbers.
	/// </summary>
	public string Scale;
	/// <summary>
	/// Starting amount for the goods: 0 for S001 through S012 and 1 for S013 through S015.
	/// </summary>
	public int DefaultCount;

	#region 初始化

	/// <summary>
	/// 数据库字典
	/// </summary>
	protected static Dictionary<string, RepertoryGoodsSpriteTemplate> msData = new Dictionary<string, RepertoryGoodsSpriteTemplate>();
	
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
	public static List<RepertoryGoodsSpriteTemplate> Lis(params object[] keys) {
        Dic();
        
		string id = string.Empty;
        foreach (object key in keys) {
            // Keys here are single segments. Lis("S013") builds "S013:" and returns only that row.
            // Lis("S01") builds "S01:" and returns nothing, because the trailing ":" allows only
            // whole-segment matches.
            id = id + key.ToString()+":";
        }

		List<RepertoryGoodsSpriteTemplate> temList = new List<RepertoryGoodsSpriteTemplate>();
		foreach(KeyValuePair<string, RepertoryGoodsSpriteTemplate> kv in msData) {
			// Prefix test on the stored key plus ":". Called with no arguments, id is empty, so
			// all fifteen rows are returned.
			if((kv.Key.ToString()+":").StartsWith(id)) {
				temList.Add(kv.Value);
			}
		}
		
		return temList;
	}

	/// <summary>
	/// 返回全部数据字典,首次调用时初始化
	/// </summary>
    public static Dictionary<string, RepertoryGoodsSpriteTemplate> Dic() {
        // The flag is raised first, so the fifteen rows are added once per run. Later calls return
        // the filled dictionary without touching it.
        if (!msIsInit) {
            msIsInit = true;
			RepertoryGoodsSpriteTemplate temp = null;
			
	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S001";
			temp.SpriteName = "storage_corn";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S002";
			temp.SpriteName = "storage_carrots";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S003";
			temp.SpriteName = "storage_wheat";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S004";
			temp.SpriteName = "storage_pig";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S005";
			temp.SpriteName = "storage_mike";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S006";
			temp.SpriteName = "storage_wool";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S007";
			temp.SpriteName = "storage_cake001";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S008";
			temp.SpriteName = "storage_cake002";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S009";
			temp.SpriteName = "storage_cake003";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S010";
			temp.SpriteName = "storage_cake004";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S011";
			temp.SpriteName = "storage_cake005";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S012";
			temp.SpriteName = "storage_cake006";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 0;
			msData.Add(temp.key, temp);


	        // First of the three rows with DefaultCount 1. These three ids are the ones that
	        // P010FeedTemplate rows name in GoodsId.
	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S013";
			temp.SpriteName = "storage_feed_sheep";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 1;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S014";
			temp.SpriteName = "storage_feed_pig";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 1;
			msData.Add(temp.key, temp);


	        temp = new RepertoryGoodsSpriteTemplate();
			temp.key = "S015";
			temp.SpriteName = "storage_feed_cow";
			temp.Scale = "(1, 1, 1)";
			temp.DefaultCount = 1;
			msData.Add(temp.key, temp);

        }
        // The shared dictionary itself is returned, so callers that modify it change what Tem and
        // Lis return afterwards.
        return msData;
    }

	/// <summary>
	/// 返回指定Keys的数据,多个key之间以":"连接
	/// 
	/// 单key示例 RepertoryGoodsSpriteTemplate.Tem("test")
	/// 
	/// 多key示例 RepertoryGoodsSpriteTemplate.Tem(1,"test")
	/// 
	/// 如果找不到对应数据,将返回null
	/// </summary>
	public static RepertoryGoodsSpriteTemplate Tem(params object[] keys) {
		Dic();
		// keys[0] is read without a length check, so at least one non-null argument is required.
		// Tem("S005") builds "S005".
		StringBuilder keyBuilder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1) {
			for (int i = 1; i < keys.Length; i++) {
				keyBuilder.Append(":").Append(keys[i].ToString());
			}
		}
		
		RepertoryGoodsSpriteTemplate temp;
		
		// Exact, case-sensitive lookup: "S005" finds the row, while "s005" or an id outside S001
		// to S015 returns null.
		if (msData.TryGetValue (keyBuilder.ToString (), out temp)) {
			return temp;
		}

		return null;
	}
	
	#endregion
}
