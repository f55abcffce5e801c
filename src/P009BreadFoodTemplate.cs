/*
 * Maps seven ingredient names to sprite names, filled once into a shared static table the first
 * time any public method runs. The keys are spelled exactly like the int fields of
 * P009BreadTemplate, BlueBerries through Strawberry, so an ingredient field name can be passed to
 * Tem to fetch its sprite.
 */
using System.Collections.Generic;
using System.Text;

public class P009BreadFoodTemplate
{
    public string key;
    /// <summary>
    /// Each sprite name is the ingredient key in lower case with a formula_ prefix, for example Egg
    /// gives formula_egg.
    /// </summary>
    public string SpriteName;

    protected static Dictionary<string, P009BreadFoodTemplate> msData = new Dictionary<string, P009BreadFoodTemplate>();
    protected static bool msIsInit = false;

    public static List<P009BreadFoodTemplate> Lis( params object[] keys){
		Dic();
		string key = string.Empty;
		foreach (var item in keys) {
			key += item.ToString() + ":";
		}
		List<P009BreadFoodTemplate > value = new List<P009BreadFoodTemplate >();
		foreach (var kv in msData) {
			if ((kv.Key.ToString() + ":").StartsWith(key))
			{
				value.Add(kv.Value);
			}
		}
		return value;
	}
	public static Dictionary<string , P009BreadFoodTemplate > Dic() {
		if (!msIsInit) {
			msIsInit = true;
			P009BreadFoodTemplate tem;
			tem = new P009BreadFoodTemplate();
            // The dictionary compares keys case-sensitively, so "Blueberries" with a lower-case b
            // finds no row.
            tem.key = "BlueBerries";
            tem.SpriteName = ("formula_blueberries");
            msData.Add(tem.key, tem);
			tem = new P009BreadFoodTemplate();
            tem.key = "Cream";
            tem.SpriteName = ("formula_cream");
            msData.Add(tem.key, tem);
			tem = new P009BreadFoodTemplate();
            tem.key = "Egg";
            tem.SpriteName = ("formula_egg");
            msData.Add(tem.key, tem);
			tem = new P009BreadFoodTemplate();
            tem.key = "Flour";
            tem.SpriteName = ("formula_flour");
            msData.Add(tem.key, tem);
			tem = new P009BreadFoodTemplate();
            tem.key = "Jam";
            tem.SpriteName = ("formula_jam");
            msData.Add(tem.key, tem);
			tem = new P009BreadFoodTemplate();
            tem.key = "Milk";
            tem.SpriteName = ("formula_milk");
            msData.Add(tem.key, tem);
			tem = new P009BreadFoodTemplate();
            tem.key = "Strawberry";
            tem.SpriteName = ("formula_strawberry");
            msData.Add(tem.key, tem);

		}
		return msData;

	}
	/// <summary>
	/// These keys hold no colon, so a single argument is the matching call. An unknown name, or
	/// several arguments joined into "Egg:Milk", returns null.
	/// </summary>
	public static P009BreadFoodTemplate Tem( params object[] keys) {
		Dic();
		StringBuilder key = new StringBuilder(keys[0].ToString());
		if(keys.Length > 1) {
			for(int i = 1; i < keys.Length; i++) {
				key.Append(":").Append(keys[i].ToString());
			}
		}
		P009BreadFoodTemplate value;
		if(msData.TryGetValue(key.ToString(), out value)) {
			return value;
		}
		return null;
	}
}
