/*
 * Maps the three speed names "normal", "fast" and "veryfast" to track animation speeds of 1, 1.5
 * and 2, filled once into a shared static table on first use. Tem finds one name exactly and Lis
 * filters by colon-separated prefix; each calls Dic first.
 */
using System.Collections.Generic;
using System.Text;

public class P006SpeedTemplate
{
    public string key;
    public float TrackAnimationSpeed;

    protected static Dictionary<string, P006SpeedTemplate> msData = new Dictionary<string, P006SpeedTemplate>();
    protected static bool msIsInit = false;

    /// <summary>
    /// Keys here contain no colon, so Lis("fast") builds "fast:" and matches only "fast", never
    /// "veryfast".
    /// </summary>
    public static List<P006SpeedTemplate> Lis( params object[] keys){
		Dic();
		string key = string.Empty;
		foreach (var item in keys) {
			key += item.ToString() + ":";
		}
		List<P006SpeedTemplate > value = new List<P006SpeedTemplate >();
		foreach (var kv in msData) {
			if ((kv.Key.ToString() + ":").StartsWith(key))
			{
				value.Add(kv.Value);
			}
		}
		return value;
	}
	public static Dictionary<string , P006SpeedTemplate > Dic() {
		if (!msIsInit) {
			msIsInit = true;
			P006SpeedTemplate tem;
			tem = new P006SpeedTemplate();
            tem.key = "normal";
            tem.TrackAnimationSpeed = (float.Parse("1"));
            msData.Add(tem.key, tem);
			tem = new P006SpeedTemplate();
            tem.key = "fast";
            tem.TrackAnimationSpeed = (1.5f);
            msData.Add(tem.key, tem);
			tem = new P006SpeedTemplate();
            tem.key = "veryfast";
            tem.TrackAnimationSpeed = (float.Parse("2"));
            msData.Add(tem.key, tem);

		}
		return msData;

	}
	/// <summary>
	/// Returns null for an unknown name. The dictionary compares case-sensitively, so "Fast" finds
	/// nothing.
	/// </summary>
	public static P006SpeedTemplate Tem( params object[] keys) {
		Dic();
		StringBuilder key = new StringBuilder(keys[0].ToString());
		if(keys.Length > 1) {
			for(int i = 1; i < keys.Length; i++) {
				key.Append(":").Append(keys[i].ToString());
			}
		}
		P006SpeedTemplate value;
		if(msData.TryGetValue(key.ToString(), out value)) {
			return value;
		}
		return null;
	}
}
