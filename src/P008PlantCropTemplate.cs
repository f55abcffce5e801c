/*
 * Holds three crop rows keyed by name, each giving a coin amount of 50 and a goods id with a count
 * of 1. The rows are built once into a shared static table when any public method first runs. The
 * same names form the first segment of the keys in P008PlantTimeTemplate, so one crop name reaches
 * rows in both tables.
 */
using System.Collections.Generic;
using System.Text;

public class P008PlantCropTemplate
{
    public string key;
    public int Coins;
    /// <summary>
    /// GoodsId is S003 for wheat, S002 for carrots and S001 for corn.
    /// </summary>
    public string GoodsId;
    public int GoodsCount;

    protected static Dictionary<string, P008PlantCropTemplate> msData = new Dictionary<string, P008PlantCropTemplate>();
    protected static bool msIsInit = false;

    public static List<P008PlantCropTemplate> Lis( params object[] keys){
		Dic();
		string key = string.Empty;
		foreach (var item in keys) {
			key += item.ToString() + ":";
		}
		List<P008PlantCropTemplate > value = new List<P008PlantCropTemplate >();
		foreach (var kv in msData) {
			if ((kv.Key.ToString() + ":").StartsWith(key))
			{
				value.Add(kv.Value);
			}
		}
		return value;
	}
	public static Dictionary<string , P008PlantCropTemplate > Dic() {
		if (!msIsInit) {
			// Raising the flag first means the table is filled only once; Add throws if two rows
			// share a key.
			msIsInit = true;
			P008PlantCropTemplate tem;
			tem = new P008PlantCropTemplate();
            tem.key = "plant_wheat";
            tem.Coins = (int.Parse("50"));
            tem.GoodsId = ("S003");
            tem.GoodsCount = (int.Parse("1"));
            msData.Add(tem.key, tem);
			tem = new P008PlantCropTemplate();
            tem.key = "plant_carrots";
            tem.Coins = (int.Parse("50"));
            tem.GoodsId = ("S002");
            tem.GoodsCount = (int.Parse("1"));
            msData.Add(tem.key, tem);
			tem = new P008PlantCropTemplate();
            tem.key = "plant_corn";
            tem.Coins = (int.Parse("50"));
            tem.GoodsId = ("S001");
            tem.GoodsCount = (int.Parse("1"));
            msData.Add(tem.key, tem);

		}
		return msData;

	}
	/// <summary>
	/// Tem("plant_corn") returns the corn row. An unknown name, including the singular
	/// "plant_carrot", returns null.
	/// </summary>
	public static P008PlantCropTemplate Tem( params object[] keys) {
		Dic();
		StringBuilder key = new StringBuilder(keys[0].ToString());
		if(keys.Length > 1) {
			for(int i = 1; i < keys.Length; i++) {
				key.Append(":").Append(keys[i].ToString());
			}
		}
		P008PlantCropTemplate value;
		if(msData.TryGetValue(key.ToString(), out value)) {
			return value;
		}
		return null;
	}
}
