/*
 * Holds twenty-four recipe rows keyed "group:variant", with groups 1 to 6 and variants 1 to 4.
 * Each row lists ingredient counts, one produced goods id with its count, and a coin amount. The
 * rows are built once into a static dictionary shared by all callers, and every public method
 * calls Dic first so the table exists before any lookup. Tem reaches a single recipe by exact key,
 * while Lis with one group number gathers that group's four variants. The ingredient field names
 * match the keys of P009BreadFoodTemplate.
 */
using System.Collections.Generic;
using System.Text;

public class P009BreadTemplate
{
    public string key;
    /// <summary>
    /// In every row exactly three of the seven ingredient counts are non-zero, each 2 or 3, and the
    /// other four are 0. The three counts add up to 7 in groups 1 to 4, 8 in group 5 and 9 in group
    /// 6.
    /// </summary>
    public int BlueBerries;
    public int Cream;
    public int Egg;
    public int Flour;
    public int Jam;
    public int Milk;
    public int Strawberry;
    /// <summary>
    /// The goods id follows the group, from S007 for group 1 up to S012 for group 6, and is the
    /// same for all four variants.
    /// </summary>
    public string GoodsId;
    /// <summary>
    /// GoodsCount is 1 in every row.
    /// </summary>
    public int GoodsCount;
    /// <summary>
    /// Coins is 50 for the four group 1 rows and for 2:1, and 60 for the other nineteen rows.
    /// </summary>
    public int Coins;

    /// <summary>
    /// Rows are stored under the full "group:variant" string, and Dic returns this same instance.
    /// </summary>
    protected static Dictionary<string, P009BreadTemplate> msData = new Dictionary<string, P009BreadTemplate>();
    protected static bool msIsInit = false;

    /// <summary>
    /// For Lis(3) the prefix is "3:". Each stored key gets a colon added before the test, so "3:1:"
    /// through "3:4:" match, while a key such as "13:1" would not. Lis(3, 2) narrows the result to
    /// the single row 3:2, and Lis() with no arguments returns all twenty-four rows in a new list.
    /// </summary>
    public static List<P009BreadTemplate> Lis( params object[] keys){
		Dic();
		string key = string.Empty;
		foreach (var item in keys) {
			// Every key is followed by its own colon, so the prefix ends in a separator whenever
			// at least one key is given.
			key += item.ToString() + ":";
		}
		List<P009BreadTemplate > value = new List<P009BreadTemplate >();
		foreach (var kv in msData) {
			if ((kv.Key.ToString() + ":").StartsWith(key))
			{
				value.Add(kv.Value);
			}
		}
		return value;
	}
	public static Dictionary<string , P009BreadTemplate > Dic() {
		if (!msIsInit) {
			// Setting the flag before adding rows means the table is filled once. A duplicate key
			// would make Add throw, leaving the rows added so far in place with the flag already
			// set.
			msIsInit = true;
			P009BreadTemplate tem;
			// Every group 1 variant uses Flour and totals 7 ingredients, giving S007 and 50 coins.
			// This first row, 1:1, takes Egg 2, Flour 3 and Milk 2.
			tem = new P009BreadTemplate();
            tem.key = "1:1";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("2"));
            tem.Flour = (int.Parse("3"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("2"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S007");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("50"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "1:2";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("2"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("3"));
            tem.Jam = (int.Parse("2"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S007");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("50"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "1:3";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("2"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("3"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S007");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("50"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "1:4";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("2"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("3"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S007");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("50"));
            msData.Add(tem.key, tem);
			// Every group 2 variant takes BlueBerries 3 and Flour 2 plus one more ingredient at 2.
			// Only 2:1 pays 50 coins; the other three pay 60.
			tem = new P009BreadTemplate();
            tem.key = "2:1";
            tem.BlueBerries = (int.Parse("3"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("2"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S008");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("50"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "2:2";
            tem.BlueBerries = (int.Parse("3"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("2"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S008");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "2:3";
            tem.BlueBerries = (int.Parse("3"));
            tem.Cream = (int.Parse("2"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S008");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "2:4";
            tem.BlueBerries = (int.Parse("3"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("2"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S008");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			// Two group 3 rows repeat group 1 ingredient sets (3:1 equals 1:4 and 3:4 equals 1:1),
			// but these yield S009 and pay 60 coins.
			tem = new P009BreadTemplate();
            tem.key = "3:1";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("2"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("3"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S009");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "3:2";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("2"));
            tem.Flour = (int.Parse("3"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("2"));
            tem.GoodsId = ("S009");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "3:3";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("2"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("3"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S009");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "3:4";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("2"));
            tem.Flour = (int.Parse("3"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("2"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S009");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			// Every group 4 variant takes Strawberry 2 with a total of 7 and yields S010. For
			// example, 4:1 is Flour 3 + Milk 2 + Strawberry 2.
			tem = new P009BreadTemplate();
            tem.key = "4:1";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("3"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("2"));
            tem.Strawberry = (int.Parse("2"));
            tem.GoodsId = ("S010");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "4:2";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("3"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("2"));
            tem.GoodsId = ("S010");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "4:3";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("3"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("2"));
            tem.GoodsId = ("S010");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "4:4";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("3"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("2"));
            tem.GoodsId = ("S010");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			// Every group 5 variant takes Strawberry 3 and totals 8. For example, 5:1 is Cream 3 +
			// Jam 2 + Strawberry 3, yielding S011.
			tem = new P009BreadTemplate();
            tem.key = "5:1";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("3"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("0"));
            tem.Jam = (int.Parse("2"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("3"));
            tem.GoodsId = ("S011");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "5:2";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("3"));
            tem.Flour = (int.Parse("0"));
            tem.Jam = (int.Parse("2"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("3"));
            tem.GoodsId = ("S011");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "5:3";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("3"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("2"));
            tem.Strawberry = (int.Parse("3"));
            tem.GoodsId = ("S011");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "5:4";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("3"));
            tem.Flour = (int.Parse("2"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("3"));
            tem.GoodsId = ("S011");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			// Every group 6 variant sets three ingredients to 3 each, totalling 9, and yields
			// S012. For example, 6:1 is BlueBerries, Flour and Milk.
			tem = new P009BreadTemplate();
            tem.key = "6:1";
            tem.BlueBerries = (int.Parse("3"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("3"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("3"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S012");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "6:2";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("3"));
            tem.Egg = (int.Parse("3"));
            tem.Flour = (int.Parse("0"));
            tem.Jam = (int.Parse("3"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("0"));
            tem.GoodsId = ("S012");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "6:3";
            tem.BlueBerries = (int.Parse("0"));
            tem.Cream = (int.Parse("3"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("3"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("3"));
            tem.GoodsId = ("S012");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            msData.Add(tem.key, tem);
			tem = new P009BreadTemplate();
            tem.key = "6:4";
            tem.BlueBerries = (int.Parse("3"));
            tem.Cream = (int.Parse("0"));
            tem.Egg = (int.Parse("0"));
            tem.Flour = (int.Parse("3"));
            tem.Jam = (int.Parse("0"));
            tem.Milk = (int.Parse("0"));
            tem.Strawberry = (int.Parse("3"));
            tem.GoodsId = ("S012");
            tem.GoodsCount = (int.Parse("1"));
            tem.Coins = (int.Parse("60"));
            // This is the last of the twenty-four Add calls. A new recipe needs its own block with
            // a key not used above, or Add throws.
            msData.Add(tem.key, tem);

		}
		// Returns the live shared dictionary, not a copy.
		return msData;

	}
	/// <summary>
	/// Tem(2, 3) builds "2:3" and returns the recipe with BlueBerries 3, Cream 2 and Flour 2.
	/// Tem("2:3") builds the same string and finds the same row.
	/// </summary>
	public static P009BreadTemplate Tem( params object[] keys) {
		Dic();
		// With no arguments keys[0] throws IndexOutOfRangeException, and a null argument throws
		// when ToString is called on it.
		StringBuilder key = new StringBuilder(keys[0].ToString());
		if(keys.Length > 1) {
			for(int i = 1; i < keys.Length; i++) {
				key.Append(":").Append(keys[i].ToString());
			}
		}
		P009BreadTemplate value;
		// TryGetValue avoids the KeyNotFoundException that the indexer would raise for a missing
		// key such as "7:1".
		if(msData.TryGetValue(key.ToString(), out value)) {
			return value;
		}
		// Returns null for an unknown recipe and also for a lone group number. Tem(2) looks for
		// "2", which no row uses; Lis(2) is the call that gathers a group.
		return null;
	}
}
