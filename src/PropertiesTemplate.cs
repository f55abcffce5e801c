/*
 * Holds sixteen named settings as key/value string pairs, built into a static dictionary the first
 * time Dic, Tem or Lis is called. Every Value is stored as text, numbers included, such as
 * "0.8667", so callers convert it themselves. Tem fetches one setting by its exact name and
 * returns null for an unknown name. Lis does the same prefix scan as the other tables.
 */
using System.Collections.Generic;
using System.Text;
using System;

using UnityEngine;

/// <summary>
/// 本类由TemplateBuilder打表工具自动生成
/// 参数表
/// </summary>
public class PropertiesTemplate {

	public string key;
	/// <summary>
	/// Raw text of the setting. Nothing here parses it, so "5", "0.28" and non-numeric values are
	/// all plain strings.
	/// </summary>
	public string Value;

	#region 初始化

	/// <summary>
	/// 数据库字典
	/// </summary>
	protected static Dictionary<string, PropertiesTemplate> msData = new Dictionary<string, PropertiesTemplate>();
	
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
	public static List<PropertiesTemplate> Lis(params object[] keys) {
        Dic();
        
		// None of these keys contains ":", so Lis("GiftHours") builds "GiftHours:" and returns a
		// list holding just that row. A partial name such as "Gift" builds "Gift:" and returns an
		// empty list, because the trailing colon forces a whole-name match.
		string id = string.Empty;
        foreach (object key in keys) {
            id = id + key.ToString()+":";
        }

		List<PropertiesTemplate> temList = new List<PropertiesTemplate>();
		foreach(KeyValuePair<string, PropertiesTemplate> kv in msData) {
			if((kv.Key.ToString()+":").StartsWith(id)) {
				temList.Add(kv.Value);
			}
		}
		
		return temList;
	}

	/// <summary>
	/// 返回全部数据字典,首次调用时初始化
	/// </summary>
    public static Dictionary<string, PropertiesTemplate> Dic() {
        // The flag is set before filling, so the sixteen rows are added only once. A repeated key
        // in this block would make Add throw.
        if (!msIsInit) {
            msIsInit = true;
			PropertiesTemplate temp = null;
			
	        temp = new PropertiesTemplate();
			temp.key = "PopupTaskWaitTime";
			temp.Value = "5";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "PopupTaskMaxTime";
			temp.Value = "5";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "GiftHours";
			temp.Value = "3";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "TreeCoins";
			temp.Value = "120";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "P006GoodsMoveDistance";
			temp.Value = "13";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "P006Speed";
			temp.Value = "0.8667";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "P006Accelerate";
			temp.Value = "0.28";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "P006AccelerateInterval";
			temp.Value = "10";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "P006GameDuration";
			temp.Value = "60";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "P009MakeBreadTime";
			temp.Value = "3";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "GameCenterTotalScoreLeaderboardID";
			temp.Value = "littledreamfarm_leaderboard";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "UnlockAllCoins";
			temp.Value = "5000";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "LandDirtyTime";
			temp.Value = "15";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			// Callers must pass these keys exactly as written, for example "HomeHouesLevel1",
			// because Tem matches the whole string and is case-sensitive.
			temp.key = "HomeHouesLevel1";
			temp.Value = "4000";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "HomeHouesLevel2";
			temp.Value = "6000";
			msData.Add(temp.key, temp);


	        temp = new PropertiesTemplate();
			temp.key = "HomeHouesLevel3";
			temp.Value = "0";
			msData.Add(temp.key, temp);

        }
        // Each call returns the same dictionary instance, so a change made through it affects
        // every later lookup.
        return msData;
    }

	/// <summary>
	/// 返回指定Keys的数据,多个key之间以":"连接
	/// 
	/// 单key示例 PropertiesTemplate.Tem("test")
	/// 
	/// 多key示例 PropertiesTemplate.Tem(1,"test")
	/// 
	/// 如果找不到对应数据,将返回null
	/// </summary>
	public static PropertiesTemplate Tem(params object[] keys) {
		Dic();
		// Settings are looked up by a single name. Extra arguments are joined with ":", and no key
		// here contains ":", so such a call returns null.
		StringBuilder keyBuilder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1) {
			for (int i = 1; i < keys.Length; i++) {
				keyBuilder.Append(":").Append(keys[i].ToString());
			}
		}
		
		PropertiesTemplate temp;
		
		if (msData.TryGetValue (keyBuilder.ToString (), out temp)) {
			return temp;
		}

		return null;
	}
	
	#endregion
}
