/*
 * Maps five feed plant names to sprite names, filled once into a shared static table on first use.
 * Tem reads one name and Lis matches a prefix. Keys are capitalised single words such as "Corn"
 * and "Potato".
 */
using System.Collections.Generic;
using System.Text;

public class P010FeedPlantTemplate
{
    public string key;
    /// <summary>
    /// The sprite name is not always the key in lower case: Carrot maps to feed_carrots and Potato
    /// to feed_potatoes.
    /// </summary>
    public string SpriteName;

    protected static Dictionary<string, P010FeedPlantTemplate> msData = new Dictionary<string, P010FeedPlantTemplate>();
    protected static bool msIsInit = false;

    public static List<P010FeedPlantTemplate> Lis( params object[] keys){
		Dic();
		string key = string.Empty;
		foreach (var item in keys) {
			key += item.ToString() + ":";
		}
		List<P010FeedPlantTemplate > value = new List<P010FeedPlantTemplate >();
		foreach (var kv in msData) {
			if ((kv.Key.ToString() + ":").StartsWith(key))
			{
				value.Add(kv.Value);
			}
		}
		return value;
	}
	public static Dictionary<string , P010FeedPlantTemplate > Dic() {
		if (!msIsInit) {
			// The flag goes up before the five rows are added, so repeat calls skip straight to
			// the return.
			msIsInit = true;
			P010FeedPlantTemplate tem;
			tem = new P010FeedPlantTemplate();
            tem.key = "Corn";
            tem.SpriteName = ("feed_corn");
            msData.Add(tem.key, tem);
			tem = new P010FeedPlantTemplate();
            tem.key = "Carrot";
            tem.SpriteName = ("feed_carrots");
            msData.Add(tem.key, tem);
			tem = new P010FeedPlantTemplate();
            tem.key = "Wheat";
            tem.SpriteName = ("feed_wheat");
            msData.Add(tem.key, tem);
			tem = new P010FeedPlantTemplate();
            tem.key = "Apple";
            tem.SpriteName = ("feed_apple");
            msData.Add(tem.key, tem);
			tem = new P010FeedPlantTemplate();
            tem.key = "Potato";
            tem.SpriteName = ("feed_potatoes");
            msData.Add(tem.key, tem);

		}
		return msData;

	}
	/// <summary>
	/// An unknown or differently cased name, such as "corn", returns null.
	/// </summary>
	public static P010FeedPlantTemplate Tem( params object[] keys) {
		Dic();
		StringBuilder key = new StringBuilder(keys[0].ToString());
		if(keys.Length > 1) {
			for(int i = 1; i < keys.Length; i++) {
				key.Append(":").Append(keys[i].ToString());
			}
		}
		P010FeedPlantTemplate value;
		if(msData.TryGetValue(key.ToString(), out value)) {
			return value;
		}
		return null;
	}
}
