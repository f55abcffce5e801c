/// <summary>
/// AUTO GENERATE FROM XLS, DO NOT MODIFY OR IT MAY BE OVERWRITTEN
/// 所有的建筑物统一管理数据表
/// </summary>
using System;

using System.Collections.Generic;
using System.Text;

/// <summary>
/// Describes one building: its model name and path, its idle, click and close animation names, and
/// an optional GameName and ToolbarName. An empty string marks a value that a row does not have.
/// </summary>
public class BuildTemplate
{
    public string key;	// key  Home
    public string GameObjectName;	// 建筑物模型名称  sc_house_001
    public string GameObjectPath;	// 建筑物模型路径  Art/scene_land/sc_house/sc_house_001
    public string IdleAnimation;	// 建筑物待机动画  sc_house_001_normal
    public string ClickAnimation;	// 建筑物点击动画  sc_house_001_jitter
    public string CloseAnimation;	// 建筑物关闭动画  
    public string GameName;	// 建筑物游戏控制.  
    public string ToolbarName;	// 打开工具栏名字.  

    /// <summary>
    /// Dic fills this table once, and Lis and Tem read it. Because Dictionary.Add throws on a
    /// repeated key, adding a row with an existing key stops the fill at that row.
    /// </summary>
    protected static Dictionary<string, BuildTemplate> msData = new Dictionary<string, BuildTemplate>();
    protected static bool msIsInit = false;

	/// <summary>
	/// Each argument gets a trailing ":", and each stored key gets one too before StartsWith. So a
	/// match must end on a whole segment. Lis("Home") builds "Home:" and matches the key "Home",
	/// but Lis("Ho") builds "Ho:" and matches nothing.
	/// </summary>
	public static List<BuildTemplate> Lis(params object[] keys)
	{
        Dic();
		string stringKey = string.Empty;
		foreach(object key in keys)
		{
			stringKey += key.ToString() + ":";
		}
		List<BuildTemplate> lis = new List<BuildTemplate>();
		foreach(KeyValuePair<string, BuildTemplate> kvp in msData)
		{
			if((kvp.Key.ToString()+":").StartsWith(stringKey))
			lis.Add(kvp.Value);
		}
		return lis;
	}
    public static Dictionary<string, BuildTemplate> Dic()
    {
        // The flag is set before any row is added, so the rows are built once per process and
        // every later call returns the same dictionary.
        if (!msIsInit)
        {
            msIsInit = true;
            BuildTemplate tmp;
			// -------1-------
			tmp = new BuildTemplate();
			tmp.key = "Home";
			tmp.GameObjectName = "sc_house_001";
			// In every row, the last segment of GameObjectPath equals GameObjectName.
			tmp.GameObjectPath = "Art/scene_land/sc_house/sc_house_001";
			tmp.IdleAnimation = "sc_house_001_normal";
			tmp.ClickAnimation = "sc_house_001_jitter";
			tmp.CloseAnimation = "";
			tmp.GameName = "";
			tmp.ToolbarName = "";
			msData.Add(tmp.key, tmp);
			// -------2-------
			tmp = new BuildTemplate();
			tmp.key = "Repertory";
			tmp.GameObjectName = "sc_house_005";
			tmp.GameObjectPath = "Art/scene_land/sc_house/sc_house_005";
			tmp.IdleAnimation = "";
			tmp.ClickAnimation = "sc_house_005_opendoor";
			// Repertory is the only row with a CloseAnimation, and its IdleAnimation is empty.
			tmp.CloseAnimation = "sc_house_005_Shutdoor";
			tmp.GameName = "";
			tmp.ToolbarName = "";
			msData.Add(tmp.key, tmp);
			// -------3-------
			tmp = new BuildTemplate();
			tmp.key = "Bread";
			tmp.GameObjectName = "sc_machine_001";
			tmp.GameObjectPath = "Art/scene_land/sc_machine/sc_machine_001";
			tmp.IdleAnimation = "sc_machine_001_normal_1";
			tmp.ClickAnimation = "sc_machine_001_jitter";
			tmp.CloseAnimation = "";
			// The GameName values P009, P006 and P010 are the same strings used as keys in rows
			// 11, 10 and 12 of BuildPopupTaskTemplate.
			tmp.GameName = "P009";
			// Only the three rows that set a GameName also set a ToolbarName. The other four leave
			// both empty.
			tmp.ToolbarName = "ToolbarMachine001";
			msData.Add(tmp.key, tmp);
			// -------4-------
			tmp = new BuildTemplate();
			tmp.key = "Machine";
			tmp.GameObjectName = "sc_machine_002";
			tmp.GameObjectPath = "Art/scene_land/sc_machine/sc_machine_002";
			tmp.IdleAnimation = "sc_machine_002_normal_1";
			tmp.ClickAnimation = "sc_machine_002_jitter";
			tmp.CloseAnimation = "";
			tmp.GameName = "P006";
			tmp.ToolbarName = "ToolbarMachine002";
			msData.Add(tmp.key, tmp);
			// -------5-------
			tmp = new BuildTemplate();
			tmp.key = "Forage";
			tmp.GameObjectName = "sc_machine_003";
			tmp.GameObjectPath = "Art/scene_land/sc_machine/sc_machine_003";
			tmp.IdleAnimation = "sc_machine_003_normal_1";
			tmp.ClickAnimation = "sc_machine_003_jitter";
			tmp.CloseAnimation = "";
			tmp.GameName = "P010";
			tmp.ToolbarName = "ToolbarMachine003";
			msData.Add(tmp.key, tmp);
			// -------6-------
			tmp = new BuildTemplate();
			tmp.key = "Light";
			tmp.GameObjectName = "sc_well_001";
			tmp.GameObjectPath = "Art/scene_land/sc_machine/sc_well_001";
			tmp.IdleAnimation = "sc_well_001_normal";
			tmp.ClickAnimation = "sc_well_001_jitter";
			tmp.CloseAnimation = "";
			tmp.GameName = "";
			tmp.ToolbarName = "";
			msData.Add(tmp.key, tmp);
			// -------7-------
			tmp = new BuildTemplate();
			tmp.key = "DogHouse";
			tmp.GameObjectName = "sc_doghouse";
			tmp.GameObjectPath = "Art/scene_land/sc_dressup/sc_doghouse";
			tmp.IdleAnimation = "";
			// For DogHouse, ClickAnimation repeats the GameObjectName string, and IdleAnimation is
			// empty.
			tmp.ClickAnimation = "sc_doghouse";
			tmp.CloseAnimation = "";
			tmp.GameName = "";
			tmp.ToolbarName = "";
			msData.Add(tmp.key, tmp);
        }
        return msData;
    }
    /// <summary>
    /// Looks up the arguments joined with ":" as an exact key. Tem("Bread") returns the Bread row,
    /// and an unknown name returns null, so callers must check for null. Calling with no arguments
    /// throws at keys[0].
    /// </summary>
    public static BuildTemplate Tem(params object[] keys)
    {
		Dic();
		StringBuilder stringKey = new StringBuilder(keys[0].ToString());
		if(keys.Length > 1)
		{
			for(int i = 1; i < keys.Length; i++)
			{
				stringKey.Append(":").Append(keys[i].ToString());
			}
		}
		BuildTemplate tmpInstance;
		if(msData.TryGetValue(stringKey.ToString(), out tmpInstance))
		{
			return tmpInstance;
		}
		return null;
	}
}
