/*
 * Keeps a fixed table of task records, each tying a key to a game id, a game parameter, a free
 * flag, a stored goods id and two sprite names. The table lives in one static dictionary that Dic
 * fills on its first call, and Lis and Tem both call Dic first, so whichever is called first fills
 * it. Tem finds one record by joining its arguments with colons into an exact key. Lis returns
 * every record whose key begins with the joined arguments, matched on whole colon-separated parts.
 */
using System;
using System.Text;
using System.Collections.Generic;


public class TaskTemplate
{
	public string key;
	public string GameID;
    public string GameParam;
    public bool FreeTask;
    public string RepertoryGoodsID;
    public string IconSprite;
    public string TitleSprite;

	/// <summary>
	/// Shared by every caller and keyed by each record's key field, so a repeated key in Dic would
	/// make Add throw.
	/// </summary>
	protected static Dictionary<string, TaskTemplate> msData = new Dictionary<string, TaskTemplate> ();
	/// <summary>
	/// Guards the one-time fill in Dic and is never reset, so the table is built at most once.
	/// </summary>
	protected static bool msIsInit = false;
	/// <summary>
	/// Builds a prefix with a colon after each argument, so ("M001") gives "M001:". With no
	/// arguments the prefix is empty and every record is returned. A null argument throws on
	/// ToString. Results follow the dictionary's enumeration order.
	/// </summary>
	public static List<TaskTemplate> Lis(params object[] keys){
		Dic ();
		string Key = string.Empty;
		foreach (object o in keys) {
			Key+=o.ToString()+":";
		}
		List<TaskTemplate> Ls = new List<TaskTemplate>();
		foreach(KeyValuePair<string,TaskTemplate> pair in msData){
			// A colon is added to each stored key before the test, so the prefix must end on a
			// part boundary. For example, "M001:" matches key "M001", but "M00:" matches no key of
			// the form "M00x".
			if((pair.Key.ToString() + ":").StartsWith(Key)){
				Ls.Add(pair.Value);
			}
		}
		return Ls;
	}
	/// <summary>
	/// Returns the same dictionary instance on every call, filled with the sixteen records M001 to
	/// M016. A caller that changes it also changes what Lis and Tem see.
	/// </summary>
	public static Dictionary<string, TaskTemplate> Dic(){
		if (!msIsInit) {
			// The flag is set before any record is added.
			msIsInit = true;
			TaskTemplate item;
			item = new TaskTemplate ();item.key =
			"M001";item.GameID =
			"P006";item.GameParam =
			string.Empty;item.FreeTask =
			false;item.RepertoryGoodsID =
			string.Empty;item.IconSprite =
			"storage_classify";item.TitleSprite =
			"ord_word_classify";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M002";item.GameID =
			"P001";item.GameParam =
			string.Empty;item.FreeTask =
			true;item.RepertoryGoodsID =
			"S004";item.IconSprite =
			"storage_pig";item.TitleSprite =
			"ord_word_pig";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M003";item.GameID =
			"P004";item.GameParam =
			string.Empty;item.FreeTask =
			true;item.RepertoryGoodsID =
			"S006";item.IconSprite =
			"storage_wool";item.TitleSprite =
			"ord_word_wool";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M004";item.GameID =
			"P005";item.GameParam =
			string.Empty;item.FreeTask =
			false;item.RepertoryGoodsID =
			"S005";item.IconSprite =
			"storage_mike";item.TitleSprite =
			"ord_word_mike";msData.Add (item.key, item);
			// Records M005 to M007 have an empty GameID and carry the same scene path in
			// GameParam.
			item = new TaskTemplate ();item.key =
			"M005";item.GameID =
			string.Empty;item.GameParam =
			"Art/scene_land/sc_field/sc_field_01";item.FreeTask =
			true;item.RepertoryGoodsID =
			"S003";item.IconSprite =
			"storage_wheat";item.TitleSprite =
			"ord_word_wheat";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M006";item.GameID =
			string.Empty;item.GameParam =
			"Art/scene_land/sc_field/sc_field_01";item.FreeTask =
			true;item.RepertoryGoodsID =
			"S001";item.IconSprite =
			"storage_corn";item.TitleSprite =
			"ord_word_corn";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M007";item.GameID =
			string.Empty;item.GameParam =
			"Art/scene_land/sc_field/sc_field_01";item.FreeTask =
			true;item.RepertoryGoodsID =
			"S002";item.IconSprite =
			"storage_carrots";item.TitleSprite =
			"ord_word_carrots";msData.Add (item.key, item);
			// Records M008 to M013 share GameID P009 and differ only by GameParam "1" to "6".
			item = new TaskTemplate ();item.key =
			"M008";item.GameID =
			"P009";item.GameParam =
			"1";item.FreeTask =
			true;item.RepertoryGoodsID =
			"S007";item.IconSprite =
			"storage_cake001";item.TitleSprite =
			"ord_word_toast";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M009";item.GameID =
			"P009";item.GameParam =
			"2";item.FreeTask =
			true;item.RepertoryGoodsID =
			"S008";item.IconSprite =
			"storage_cake002";item.TitleSprite =
			"ord_word_waffle";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M010";item.GameID =
			"P009";item.GameParam =
			"3";item.FreeTask =
			true;item.RepertoryGoodsID =
			"S009";item.IconSprite =
			"storage_cake003";item.TitleSprite =
			"ord_word_donut";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M011";item.GameID =
			"P009";item.GameParam =
			"4";item.FreeTask =
			true;item.RepertoryGoodsID =
			"S010";item.IconSprite =
			"storage_cake004";item.TitleSprite =
			"ord_word_cupcake";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M012";item.GameID =
			"P009";item.GameParam =
			"5";item.FreeTask =
			true;item.RepertoryGoodsID =
			"S011";item.IconSprite =
			"storage_cake005";item.TitleSprite =
			"ord_word_layercake";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M013";item.GameID =
			"P009";item.GameParam =
			"6";item.FreeTask =
			true;item.RepertoryGoodsID =
			"S012";item.IconSprite =
			"storage_cake006";item.TitleSprite =
			"ord_word_jumbocake";msData.Add (item.key, item);
			// Records M014 to M016 share GameID P010 and differ by an animal name in GameParam.
			item = new TaskTemplate ();item.key =
			"M014";item.GameID =
			"P010";item.GameParam =
			"Pig";item.FreeTask =
			false;item.RepertoryGoodsID =
			"S014";item.IconSprite =
			"storage_feed_pig";item.TitleSprite =
			"ord_word_pigfeed";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M015";item.GameID =
			"P010";item.GameParam =
			"Sheep";item.FreeTask =
			false;item.RepertoryGoodsID =
			"S013";item.IconSprite =
			"storage_feed_sheep";item.TitleSprite =
			"ord_word_sheepfeed";msData.Add (item.key, item);
			item = new TaskTemplate ();item.key =
			"M016";item.GameID =
			"P010";item.GameParam =
			"Cow";item.FreeTask =
			false;item.RepertoryGoodsID =
			"S015";item.IconSprite =
			"storage_feed_cow";item.TitleSprite =
			"ord_word_cowfeed";msData.Add (item.key, item);
		}
		return msData;
	}
	/// <summary>
	/// Joins arguments with ":" and adds no trailing colon, so ("M001") looks up "M001". At least
	/// one argument is required, because keys[0] throws on an empty array.
	/// </summary>
	public static TaskTemplate Tem (params object[] keys)
	{
		Dic ();
		StringBuilder sb = new StringBuilder (keys [0].ToString ());
		if (keys.Length > 1) {
			for (int i =1; i<keys.Length; i++) {
				sb.Append (":").Append (keys [i].ToString ());
				
			}
		}
		TaskTemplate item;
		if (msData.TryGetValue (sb.ToString (), out item)) {
			return item;
		}
		// Returned when no key matches exactly, so callers must handle null.
		return null;
		
	}
}
