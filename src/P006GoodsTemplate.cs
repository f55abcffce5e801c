/*
 * Holds a fixed table of seven goods rows keyed "1001" to "1007", built in memory on first use and
 * shared by all callers through static fields. Every public method calls Dic first, so the table
 * is filled before any lookup. Tem then finds one row by exact key, and Lis collects the rows
 * whose key starts with the given colon-separated segments. Each row pairs a Type string with
 * prefab paths, an icon name, two scales and an integer probability.
 */
using System.Collections.Generic;
using System.Text;

public class P006GoodsTemplate
{
    /// <summary>
    /// Dictionary key for the row. Tem and Lis compare against it as text, so Tem(1001) and
    /// Tem("1001") both find the first row.
    /// </summary>
    public string key;
    /// <summary>
    /// Set to 1 for the five plant rows, 0 for the bomb row and 4 for the item row; nothing in this
    /// class reads it.
    /// </summary>
    public int probability;
    public string Type;
    public string BasketIconName;
    public string BoxPrefab;
    public float BoxScale;
    public float Scale;
    public string GoodsPrefab;

    /// <summary>
    /// Shared by every caller and handed out directly by Dic, so a change made through the returned
    /// dictionary is seen by every later Tem or Lis.
    /// </summary>
    protected static Dictionary<string, P006GoodsTemplate> msData = new Dictionary<string, P006GoodsTemplate>();
    protected static bool msIsInit = false;

    /// <summary>
    /// Builds the prefix by appending each key plus a colon, and adds a colon to every stored key
    /// before StartsWith, so segments only match whole. Lis(100) gives "100:", which "1001:" does
    /// not start with. Lis() with no keys gives an empty prefix and returns every row in a new
    /// list.
    /// </summary>
    public static List<P006GoodsTemplate> Lis( params object[] keys){
		Dic();
		string key = string.Empty;
		foreach (var item in keys) {
			key += item.ToString() + ":";
		}
		List<P006GoodsTemplate > value = new List<P006GoodsTemplate >();
		foreach (var kv in msData) {
			if ((kv.Key.ToString() + ":").StartsWith(key))
			{
				value.Add(kv.Value);
			}
		}
		return value;
	}
	public static Dictionary<string , P006GoodsTemplate > Dic() {
		// The flag is raised before the rows are added, so they are built once. A duplicate key
		// would make Add throw, and later calls would then return only the rows added before it,
		// without retrying.
		if (!msIsInit) {
			msIsInit = true;
			P006GoodsTemplate tem;
			tem = new P006GoodsTemplate();
            tem.key = "1001";
            tem.probability = (int.Parse("1"));
            tem.Type = ("plant");
            tem.BasketIconName = ("plant_010_Icon");
            tem.BoxPrefab = ("Entity/Prefab/sc_dec_013");
            tem.BoxScale = (2.3f);
            tem.Scale = (float.Parse("1"));
            tem.GoodsPrefab = ("Entity/Plant/Prefab/plant_010_apple");
            msData.Add(tem.key, tem);
			tem = new P006GoodsTemplate();
            tem.key = "1002";
            tem.probability = (int.Parse("1"));
            tem.Type = ("plant");
            tem.BasketIconName = ("plant_010_wheat");
            tem.BoxPrefab = ("Entity/Prefab/sc_dec_013");
            tem.BoxScale = (2.3f);
            tem.Scale = (float.Parse("1"));
            tem.GoodsPrefab = ("Entity/Plant/Prefab/plant_010_wheat");
            msData.Add(tem.key, tem);
			tem = new P006GoodsTemplate();
            tem.key = "1003";
            tem.probability = (int.Parse("1"));
            tem.Type = ("plant");
            tem.BasketIconName = ("plant_010_carrot");
            tem.BoxPrefab = ("Entity/Prefab/sc_dec_013");
            tem.BoxScale = (2.3f);
            tem.Scale = (float.Parse("1"));
            tem.GoodsPrefab = ("Entity/Plant/Prefab/plant_010_carrot");
            msData.Add(tem.key, tem);
			tem = new P006GoodsTemplate();
            tem.key = "1004";
            tem.probability = (int.Parse("1"));
            tem.Type = ("plant");
            tem.BasketIconName = ("plant_010_potato");
            tem.BoxPrefab = ("Entity/Prefab/sc_dec_013");
            tem.BoxScale = (2.3f);
            tem.Scale = (float.Parse("1"));
            tem.GoodsPrefab = ("Entity/Plant/Prefab/plant_010_potato");
            msData.Add(tem.key, tem);
			tem = new P006GoodsTemplate();
            tem.key = "1005";
            tem.probability = (int.Parse("1"));
            tem.Type = ("plant");
            tem.BasketIconName = ("plant_010_corn");
            tem.BoxPrefab = ("Entity/Prefab/sc_dec_013");
            tem.BoxScale = (2.3f);
            tem.Scale = (float.Parse("1"));
            tem.GoodsPrefab = ("Entity/Plant/Prefab/plant_010_corn");
            msData.Add(tem.key, tem);
			tem = new P006GoodsTemplate();
            tem.key = "1006";
            tem.probability = (int.Parse("0"));
            tem.Type = ("bomb");
            // The bomb and item rows carry an empty icon name, unlike the five plant rows.
            tem.BasketIconName = ("");
            tem.BoxPrefab = ("Entity/Prefab/sc_dec_013");
            tem.BoxScale = (2.3f);
            tem.Scale = (float.Parse("1"));
            tem.GoodsPrefab = ("Entity/Plant/Prefab/plant_010_bomb");
            msData.Add(tem.key, tem);
			tem = new P006GoodsTemplate();
            tem.key = "1007";
            tem.probability = (int.Parse("4"));
            tem.Type = ("item");
            tem.BasketIconName = ("");
            tem.BoxPrefab = ("Entity/Prefab/sc_dec_013");
            // The item row uses a larger box scale than the others (3.1 against 2.3) and a smaller
            // goods scale (0.7 against 1).
            tem.BoxScale = (3.1f);
            tem.Scale = (0.7f);
            tem.GoodsPrefab = ("Entity/Prefab/box_light");
            msData.Add(tem.key, tem);

		}
		return msData;

	}
	public static P006GoodsTemplate Tem( params object[] keys) {
		Dic();
		// keys[0] is read unconditionally, so a call with no keys throws IndexOutOfRangeException.
		// The remaining keys are joined with single colons and no trailing colon, giving an exact
		// key such as "1007".
		StringBuilder key = new StringBuilder(keys[0].ToString());
		if(keys.Length > 1) {
			for(int i = 1; i < keys.Length; i++) {
				key.Append(":").Append(keys[i].ToString());
			}
		}
		P006GoodsTemplate value;
		if(msData.TryGetValue(key.ToString(), out value)) {
			return value;
		}
		// A missing key yields null rather than an exception, so callers must check the result.
		return null;
	}
}
