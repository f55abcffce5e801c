/*
 * Holds six rows keyed "1" to "6", each with an UpgradeCoins amount, and builds them in a static
 * dictionary on the first lookup. Tem(n) returns the row for key n, or null if there is none.
 * These keys are the same values as the first segment of the RepertoryGoodsTemplate keys.
 */
using System.Collections.Generic;
using System.Text;
using System;

using UnityEngine;


/// <summary>
/// 本类由TemplateBuilder打表工具自动生成
/// </summary>
public class RepertoryTemplate {

	public string key;
	/// <summary>
	/// Rises by 100 from 600 at key "1" to 1000 at key "5"; key "6" holds 0.
	/// </summary>
	public int UpgradeCoins;

	#region 初始化

	/// <summary>
	/// 数据库字典
	/// </summary>
	protected static Dictionary<string, RepertoryTemplate> msData = new Dictionary<string, RepertoryTemplate>();
	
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
	public static List<RepertoryTemplate> Lis(params object[] keys) {
        Dic();
        
		string id = string.Empty;
        // Lis(2) builds "2:" and matches only key "2", since each stored key also gets a trailing
        // colon. With no arguments, id is empty and all six rows come back.
        foreach (object key in keys) {
            id = id + key.ToString()+":";
        }

		List<RepertoryTemplate> temList = new List<RepertoryTemplate>();
		foreach(KeyValuePair<string, RepertoryTemplate> kv in msData) {
			if((kv.Key.ToString()+":").StartsWith(id)) {
				temList.Add(kv.Value);
			}
		}
		
		return temList;
	}

	/// <summary>
	/// 返回全部数据字典,首次调用时初始化
	/// </summary>
    public static Dictionary<string, RepertoryTemplate> Dic() {
        if (!msIsInit) {
            // Raised before filling, so the six rows are added only once and later calls reuse
            // them.
            msIsInit = true;
			RepertoryTemplate temp = null;
			
	        temp = new RepertoryTemplate();
			temp.key = "1";
			temp.UpgradeCoins = 600;
			msData.Add(temp.key, temp);


	        temp = new RepertoryTemplate();
			temp.key = "2";
			temp.UpgradeCoins = 700;
			msData.Add(temp.key, temp);


	        temp = new RepertoryTemplate();
			temp.key = "3";
			temp.UpgradeCoins = 800;
			msData.Add(temp.key, temp);


	        temp = new RepertoryTemplate();
			temp.key = "4";
			temp.UpgradeCoins = 900;
			msData.Add(temp.key, temp);


	        temp = new RepertoryTemplate();
			temp.key = "5";
			temp.UpgradeCoins = 1000;
			msData.Add(temp.key, temp);


	        temp = new RepertoryTemplate();
			temp.key = "6";
			temp.UpgradeCoins = 0;
			msData.Add(temp.key, temp);

        }
        return msData;
    }

	/// <summary>
	/// 返回指定Keys的数据,多个key之间以":"连接
	/// 
	/// 单key示例 RepertoryTemplate.Tem("test")
	/// 
	/// 多key示例 RepertoryTemplate.Tem(1,"test")
	/// 
	/// 如果找不到对应数据,将返回null
	/// </summary>
	public static RepertoryTemplate Tem(params object[] keys) {
		Dic();
		// Tem(3) builds "3" and returns the row with 800. Tem(7) returns null. Calling it with no
		// arguments throws, because keys[0] is read directly.
		StringBuilder keyBuilder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1) {
			for (int i = 1; i < keys.Length; i++) {
				keyBuilder.Append(":").Append(keys[i].ToString());
			}
		}
		
		RepertoryTemplate temp;
		
		if (msData.TryGetValue (keyBuilder.ToString (), out temp)) {
			return temp;
		}

		return null;
	}
	
	#endregion
}
