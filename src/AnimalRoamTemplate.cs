/*
 * Holds a fixed table of roaming-animal display settings and works like AchievementTemplate: Dic
 * fills a shared static dictionary on its first call, and Lis and Tem call Dic before reading it.
 * Each key has two colon-joined segments, an animal name and a second code, such as "Pig:P002".
 * Lis("Pig") therefore returns both Pig entries, while Tem("Pig", "P002") returns one.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class AnimalRoamTemplate
{
    public string key;
    public string AnimalPath;
    /// <summary>
    /// Comma-separated animation names; each entry in the table lists three.
    /// </summary>
    public string Animations;
    public string WalkAnimation;
    /// <summary>
    /// Position held as comma-separated x,y,z text, for example "3,-0.24,-5.8". It is stored as a
    /// string, so whoever uses it must parse it.
    /// </summary>
    public string SourcePoint;
    /// <summary>
    /// 15 for every entry in the table.
    /// </summary>
    public float SceneWith;
    public float Rotation;
    public float Scale;
    //------------------------------------------------------------
    protected static Dictionary<string, AnimalRoamTemplate> msData = new Dictionary<string, AnimalRoamTemplate>();
    protected static bool msIsInit = false;

    /// <summary>
    /// Matches whole key segments as a prefix. Lis("Cow") builds "Cow:" and matches "Cow:P002:" and
    /// "Cow:P007:", but Lis("Co") builds "Co:" and matches nothing.
    /// </summary>
    public static List<AnimalRoamTemplate> Lis(params object[] keys)
    {
        Dic();

        string partKey = "";
        foreach (object k in keys)
        {
            partKey += k.ToString() + ":";
        }

        List<AnimalRoamTemplate> li = new List<AnimalRoamTemplate>();
        foreach (var item in msData)
        {
            if ((item.Key.ToString() + ":").StartsWith(partKey))
            {
                li.Add(item.Value);
            }
        }
        return li;
    }

    /// <summary>
    /// Fills the table only on the first call and returns the live dictionary on every call.
    /// </summary>
    public static Dictionary<string, AnimalRoamTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set before the entries are added, so a repeated key that made Add throw
            // would leave the table partly filled for good.
            msIsInit = true;
            
            AnimalRoamTemplate item = new AnimalRoamTemplate();
            // Within each animal, the P002 and P007 entries differ only in key and SourcePoint:
            // "0,-0.24,0" versus "3,-0.24,-5.8".
            item.key = "Pig:P002"; item.AnimalPath = "Entity/Prefab/an_pig_001_lod"; item.Animations = "an_pig_001_waggedtail,an_pig_001_waggedhead,an_pig_001_eat"; item.WalkAnimation = "an_pig_001_walk"; item.SourcePoint = "0,-0.24,0"; item.SceneWith = 15; item.Rotation = 90; item.Scale = 1.3f;
            msData.Add(item.key, item);

            item = new AnimalRoamTemplate();
            item.key = "Pig:P007"; item.AnimalPath = "Entity/Prefab/an_pig_001_lod"; item.Animations = "an_pig_001_waggedtail,an_pig_001_waggedhead,an_pig_001_eat"; item.WalkAnimation = "an_pig_001_walk"; item.SourcePoint = "3,-0.24,-5.8"; item.SceneWith = 15; item.Rotation = 90; item.Scale = 1.3f;
            msData.Add(item.key, item);

            item = new AnimalRoamTemplate();
            item.key = "Cow:P002"; item.AnimalPath = "Entity/Prefab/an_cow_001_lod"; item.Animations = "an_cow_001_eat,an_cow_001_swingtail,an_cow_001_digging"; item.WalkAnimation = "an_cow_001_walk"; item.SourcePoint = "0,-0.24,0"; item.SceneWith = 15; item.Rotation = 90; item.Scale = 1.3f;
            msData.Add(item.key, item);

            item = new AnimalRoamTemplate();
            item.key = "Cow:P007"; item.AnimalPath = "Entity/Prefab/an_cow_001_lod"; item.Animations = "an_cow_001_eat,an_cow_001_swingtail,an_cow_001_digging"; item.WalkAnimation = "an_cow_001_walk"; item.SourcePoint = "3,-0.24,-5.8"; item.SceneWith = 15; item.Rotation = 90; item.Scale = 1.3f;
            msData.Add(item.key, item);

            item = new AnimalRoamTemplate();
            item.key = "Sheep:P002"; item.AnimalPath = "Entity/Prefab/an_sheep_001_lod"; item.Animations = "an_sheep_001_carrythehoof,an_sheep_001_eat,an_sheep_001_digging"; item.WalkAnimation = "an_sheep_001_walk"; item.SourcePoint = "0,-0.24,0"; item.SceneWith = 15; item.Rotation = 90; item.Scale = 1.3f;
            msData.Add(item.key, item);

            item = new AnimalRoamTemplate();
            item.key = "Sheep:P007"; item.AnimalPath = "Entity/Prefab/an_sheep_001_lod"; item.Animations = "an_sheep_001_carrythehoof,an_sheep_001_eat,an_sheep_001_digging"; item.WalkAnimation = "an_sheep_001_walk"; item.SourcePoint = "3,-0.24,-5.8"; item.SceneWith = 15; item.Rotation = 90; item.Scale = 1.3f;
            msData.Add(item.key, item);
        }
        return msData;
    }

    public static AnimalRoamTemplate Tem(params object[] keys)
    {
        Dic();
        
        // keys[0] is read without a length check, so calling with no arguments throws. A single
        // argument such as "Pig" yields the key "Pig", which matches nothing because every key has
        // two segments.
        var sb = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                sb.Append(":").Append(keys[i].ToString());
            }
        }

        AnimalRoamTemplate result;
        // An unknown animal or code returns null rather than throwing.
        if (msData.TryGetValue(sb.ToString(), out result))
        {
            return result;
        }
        return null;
    }
}
