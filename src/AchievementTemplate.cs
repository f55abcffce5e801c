/*
 * Holds a fixed, in-code table of achievement definitions and exposes it through three static
 * lookups that share one dictionary. Dic fills the table on its first call and returns it on every
 * call. Lis and Tem both call Dic first, so callers never need to initialise anything. Tem joins
 * its arguments with colons into one exact key. Lis treats its arguments as a colon-separated
 * prefix and collects every entry whose key starts with it. Callers all receive the same stored
 * instances, so changing a returned template's fields changes it for every later lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class AchievementTemplate
{
    /// <summary>
    /// Dictionary key. Every entry in the table uses a single segment such as "A001", so
    /// Tem("A001") finds it, while Tem("A", "001") builds "A:001" and finds nothing.
    /// </summary>
    public string key; //!< 成就
    /// <summary>
    /// Target count for the achievement; the table's values run from 7 up to 60000.
    /// </summary>
    public int NeedCount; //!< 需求数量
    public string GameCenterID; //!< game cnter对应的key
    /// <summary>
    /// Reward amount: 500 for A001 through A015 and 1000 for A016 through A026 in the table below.
    /// </summary>
    public int Coins; //!< 获得的gold星星数
    //------------------------------------------------------------
    protected static Dictionary<string, AchievementTemplate> msData = new Dictionary<string, AchievementTemplate>();
    /// <summary>
    /// Set before any entry is added. If an Add threw on a duplicate key, the table would stay
    /// partly filled and later calls would not try to fill it again.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Returns the templates whose keys begin with the given whole key segments, in the
    /// dictionary's enumeration order, or an empty list when none match.
    /// </summary>
    public static List<AchievementTemplate> Lis(params object[] keys)
    {
        Dic();

        // With no arguments partKey stays empty, every entry matches, and the whole table is
        // returned.
        string partKey = "";
        foreach (object k in keys)
        {
            // Each segment gets a trailing colon, so Lis("A001") builds "A001:".
            partKey += k.ToString() + ":";
        }

        List<AchievementTemplate> li = new List<AchievementTemplate>();
        foreach (var item in msData)
        {
            // Appending a colon to the stored key makes matching stop at segment boundaries. For
            // example, Lis("A01") builds "A01:", which is not a prefix of "A010:", so partial
            // segments match nothing.
            if ((item.Key.ToString() + ":").StartsWith(partKey))
            {
                li.Add(item.Value);
            }
        }
        return li;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so a caller that adds or removes entries changes
    /// what all later lookups see.
    /// </summary>
    public static Dictionary<string, AchievementTemplate> Dic()
    {
        if (!msIsInit)
        {
            msIsInit = true;
            
            // One variable is reused, but each entry is a new instance, so the stored objects stay
            // distinct.
            AchievementTemplate item = new AchievementTemplate();
            item.key = "A001"; item.NeedCount = 15; item.GameCenterID = "littledreamfarmgcid001"; item.Coins = 500;
            // Dictionary.Add throws on a repeated key, so every key added here must be unique.
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A002"; item.NeedCount = 10; item.GameCenterID = "littledreamfarmgcid002"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A003"; item.NeedCount = 25; item.GameCenterID = "littledreamfarmgcid003"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A004"; item.NeedCount = 20; item.GameCenterID = "littledreamfarmgcid004"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A005"; item.NeedCount = 10; item.GameCenterID = "littledreamfarmgcid005"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A006"; item.NeedCount = 10; item.GameCenterID = "littledreamfarmgcid006"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A007"; item.NeedCount = 20; item.GameCenterID = "littledreamfarmgcid007"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A008"; item.NeedCount = 7; item.GameCenterID = "littledreamfarmgcid008"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A009"; item.NeedCount = 20; item.GameCenterID = "littledreamfarmgcid009"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A010"; item.NeedCount = 15000; item.GameCenterID = "littledreamfarmgcid010"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A011"; item.NeedCount = 10; item.GameCenterID = "littledreamfarmgcid011"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A012"; item.NeedCount = 8; item.GameCenterID = "littledreamfarmgcid012"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A013"; item.NeedCount = 8; item.GameCenterID = "littledreamfarmgcid013"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A014"; item.NeedCount = 30; item.GameCenterID = "littledreamfarmgcid014"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A015"; item.NeedCount = 15000; item.GameCenterID = "littledreamfarmgcid015"; item.Coins = 500;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A016"; item.NeedCount = 60; item.GameCenterID = "littledreamfarmgcid016"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A017"; item.NeedCount = 40; item.GameCenterID = "littledreamfarmgcid017"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A018"; item.NeedCount = 80; item.GameCenterID = "littledreamfarmgcid018"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A019"; item.NeedCount = 70; item.GameCenterID = "littledreamfarmgcid019"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A020"; item.NeedCount = 40; item.GameCenterID = "littledreamfarmgcid020"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A021"; item.NeedCount = 40; item.GameCenterID = "littledreamfarmgcid021"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A022"; item.NeedCount = 70; item.GameCenterID = "littledreamfarmgcid022"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A023"; item.NeedCount = 40; item.GameCenterID = "littledreamfarmgcid023"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A024"; item.NeedCount = 60000; item.GameCenterID = "littledreamfarmgcid024"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A025"; item.NeedCount = 40; item.GameCenterID = "littledreamfarmgcid025"; item.Coins = 1000;
            msData.Add(item.key, item);

            item = new AchievementTemplate();
            item.key = "A026"; item.NeedCount = 60000; item.GameCenterID = "littledreamfarmgcid026"; item.Coins = 1000;
            msData.Add(item.key, item);
        }
        return msData;
    }

    /// <summary>
    /// Finds one template by an exact key built from the arguments joined with colons, and returns
    /// null when no entry has that key. At least one argument is required, because keys[0] is read
    /// without a length check.
    /// </summary>
    public static AchievementTemplate Tem(params object[] keys)
    {
        Dic();
        
        var sb = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                sb.Append(":").Append(keys[i].ToString());
            }
        }

        AchievementTemplate result;
        // TryGetValue turns a missing key into a null result instead of an exception.
        if (msData.TryGetValue(sb.ToString(), out result))
        {
            return result;
        }
        return null;
    }
}
