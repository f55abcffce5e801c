/*
 * Holds per-stage NeedTime values for three crops under keys of the form name:stage, with stages
 * 0, 1 and 2, built once into a shared static table on first use. Tem joins its arguments with
 * colons to reach a single stage. Lis matches a crop name as a prefix and gathers all of that
 * crop's stages.
 */
using System.Collections.Generic;
using System.Text;

public class P008PlantTimeTemplate
{
    public string key;
    /// <summary>
    /// Every crop has the same values: 45 at stage 0, 90 at stage 1 and 120 at stage 2.
    /// </summary>
    public float NeedTime;

    protected static Dictionary<string, P008PlantTimeTemplate> msData = new Dictionary<string, P008PlantTimeTemplate>();
    protected static bool msIsInit = false;

    /// <summary>
    /// Lis("plant_wheat") builds "plant_wheat:" and matches "plant_wheat:0:", "plant_wheat:1:" and
    /// "plant_wheat:2:". It returns those three rows in the dictionary's enumeration order, and
    /// never returns rows of a crop whose name merely begins with "plant_wheat".
    /// </summary>
    public static List<P008PlantTimeTemplate> Lis( params object[] keys){
		Dic();
		string key = string.Empty;
		foreach (var item in keys) {
			key += item.ToString() + ":";
		}
		List<P008PlantTimeTemplate > value = new List<P008PlantTimeTemplate >();
		foreach (var kv in msData) {
			if ((kv.Key.ToString() + ":").StartsWith(key))
			{
				value.Add(kv.Value);
			}
		}
		return value;
	}
	public static Dictionary<string , P008PlantTimeTemplate > Dic() {
		if (!msIsInit) {
			// The flag is set before the nine rows are added, so later calls go straight to the
			// return.
			msIsInit = true;
			P008PlantTimeTemplate tem;
			tem = new P008PlantTimeTemplate();
            tem.key = "plant_wheat:0";
            tem.NeedTime = (float.Parse("45"));
            msData.Add(tem.key, tem);
			tem = new P008PlantTimeTemplate();
            tem.key = "plant_wheat:1";
            tem.NeedTime = (float.Parse("90"));
            msData.Add(tem.key, tem);
			tem = new P008PlantTimeTemplate();
            tem.key = "plant_wheat:2";
            tem.NeedTime = (float.Parse("120"));
            msData.Add(tem.key, tem);
			tem = new P008PlantTimeTemplate();
            tem.key = "plant_carrots:0";
            tem.NeedTime = (float.Parse("45"));
            msData.Add(tem.key, tem);
			tem = new P008PlantTimeTemplate();
            tem.key = "plant_carrots:1";
            tem.NeedTime = (float.Parse("90"));
            msData.Add(tem.key, tem);
			tem = new P008PlantTimeTemplate();
            tem.key = "plant_carrots:2";
            tem.NeedTime = (float.Parse("120"));
            msData.Add(tem.key, tem);
			tem = new P008PlantTimeTemplate();
            tem.key = "plant_corn:0";
            tem.NeedTime = (float.Parse("45"));
            msData.Add(tem.key, tem);
			tem = new P008PlantTimeTemplate();
            tem.key = "plant_corn:1";
            tem.NeedTime = (float.Parse("90"));
            msData.Add(tem.key, tem);
			tem = new P008PlantTimeTemplate();
            tem.key = "plant_corn:2";
            tem.NeedTime = (float.Parse("120"));
            msData.Add(tem.key, tem);

		}
		return msData;

	}
	/// <summary>
	/// Tem("plant_corn", 2) builds "plant_corn:2" and returns NeedTime 120. Tem("plant_corn") on
	/// its own returns null, because every key here includes a stage.
	/// </summary>
	public static P008PlantTimeTemplate Tem( params object[] keys) {
		Dic();
		StringBuilder key = new StringBuilder(keys[0].ToString());
		if(keys.Length > 1) {
			for(int i = 1; i < keys.Length; i++) {
				key.Append(":").Append(keys[i].ToString());
			}
		}
		P008PlantTimeTemplate value;
		if(msData.TryGetValue(key.ToString(), out value)) {
			return value;
		}
		return null;
	}
}
