/*
 * Describes the animals as an in-code table: for each kind and index, a model name, a feed object
 * name, coins, and animation clip names with a walk time. Keys have two parts, a kind and an
 * index, as in "Pig:0". Dic fills the static dictionary once and returns it, and Tem and Lis call
 * Dic first. Tem("Cow", 1) joins to "Cow:1" for an exact lookup, and Lis("Pig") returns every
 * entry of one kind.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class P003AnimalTemplate
{
	public string key; //key 
	public string GameObjectName; //GameObjectName 
	public string FeedGameObjectName; //FeedGameObjectName 
	public int Coins; //Coins 
	public string AnimationWalk; //AnimationWalk 
	/// <summary>
	/// A per-entry float, 5 to 10 in this data, that varies within a kind: Pig:0 has 8 and Pig:1
	/// has 9.
	/// </summary>
	public float AnimationWalkTime; //AnimationWalkTime 
	public string AnimationEat; //AnimationEat 
	public string AnimationEatHappy; //AnimationEatHappy 
	public string AnimationHungry; //AnimationHungry 
	/// <summary>
	/// Several clip names joined by ':'; the pig entries list six, the cow entries four and the
	/// sheep entries three.
	/// </summary>
	public string AnimationOther; //AnimationOther 
	
	/// <summary>
	/// Shared static table; the dictionary Dic returns is this instance, so changes made through it
	/// show in later lookups.
	/// </summary>
	protected static Dictionary<string, P003AnimalTemplate> msData =new Dictionary<string, P003AnimalTemplate>();
	protected static bool msIsInit = false;
	
	public static List<P003AnimalTemplate> Lis(params object[] keys)
	{

		Dic();
		string sk = string.Empty;
		
		foreach(var k in keys)
		{
			sk += k.ToString()+":";
		}
		
		List<P003AnimalTemplate> res = new List<P003AnimalTemplate>();
		foreach(var v in msData)
		{
			// Lis("Pig") tests "Pig:" against "Pig:0:", "Pig:1:" and "Pig:2:", so it returns the
			// three pig entries and none of the cow or sheep ones; Lis("Pig", 1) narrows the
			// prefix to "Pig:1:".
			if((v.Key.ToString()+":").StartsWith(sk))
			{
				res.Add(v.Value);
			}
		}
		
		return res;
	}
	
	public static Dictionary<string, P003AnimalTemplate> Dic()
    {
		if(!msIsInit)
		{
			// Set before filling, so later calls return the filled dictionary without adding
			// again; a repeated key among the entries below would make Dictionary.Add throw
			// ArgumentException.
			msIsInit = true;


			P003AnimalTemplate temp0 = new P003AnimalTemplate();
			temp0.key=	"Pig:0";
			// GameObjectName ends in the index plus one: Pig:0 uses lod_1, Pig:1 lod_2 and Pig:2
			// lod_3, and the cow and sheep entries follow the same offset.
			temp0.GameObjectName=	"an_pig_001_lod_1";
			// All entries of one kind share a feed object: sc_obj_002 for pigs, sc_obj_011 for
			// cows, sc_obj_012 for sheep.
			temp0.FeedGameObjectName=	"sc_obj_002";
			// Every entry in this table has Coins 50.
			temp0.Coins=	50;
			temp0.AnimationWalk=	"an_pig_001_walk";
			temp0.AnimationWalkTime=	8f;
			temp0.AnimationEat=	"an_pig_001_eat";
			temp0.AnimationEatHappy=	"an_pig_001_satisfied";
			temp0.AnimationHungry=	"an_pig_001_hunger";
			temp0.AnimationOther=	"an_pig_001_normal:an_pig_001_facedown:an_pig_001_waggedtail:an_pig_001_waggedhead:an_pig_001_wallow:an_pig_001_smell";
			msData.Add(temp0.key,temp0);

			temp0 = new P003AnimalTemplate();
			temp0.key=	"Pig:1";
			temp0.GameObjectName=	"an_pig_001_lod_2";
			temp0.FeedGameObjectName=	"sc_obj_002";
			temp0.Coins=	50;
			temp0.AnimationWalk=	"an_pig_001_walk";
			temp0.AnimationWalkTime=	9f;
			temp0.AnimationEat=	"an_pig_001_eat";
			temp0.AnimationEatHappy=	"an_pig_001_satisfied";
			temp0.AnimationHungry=	"an_pig_001_hunger";
			temp0.AnimationOther=	"an_pig_001_normal:an_pig_001_facedown:an_pig_001_waggedtail:an_pig_001_waggedhead:an_pig_001_wallow:an_pig_001_smell";
			msData.Add(temp0.key,temp0);

			temp0 = new P003AnimalTemplate();
			temp0.key=	"Pig:2";
			temp0.GameObjectName=	"an_pig_001_lod_3";
			temp0.FeedGameObjectName=	"sc_obj_002";
			temp0.Coins=	50;
			temp0.AnimationWalk=	"an_pig_001_walk";
			temp0.AnimationWalkTime=	8f;
			temp0.AnimationEat=	"an_pig_001_eat";
			temp0.AnimationEatHappy=	"an_pig_001_satisfied";
			temp0.AnimationHungry=	"an_pig_001_hunger";
			temp0.AnimationOther=	"an_pig_001_normal:an_pig_001_facedown:an_pig_001_waggedtail:an_pig_001_waggedhead:an_pig_001_wallow:an_pig_001_smell";
			msData.Add(temp0.key,temp0);

			temp0 = new P003AnimalTemplate();
			temp0.key=	"Cow:0";
			temp0.GameObjectName=	"an_cow_001_lod_1";
			temp0.FeedGameObjectName=	"sc_obj_011";
			temp0.Coins=	50;
			temp0.AnimationWalk=	"an_cow_001_walk";
			temp0.AnimationWalkTime=	10f;
			temp0.AnimationEat=	"an_cow_001_eat";
			temp0.AnimationEatHappy=	"an_cow_001_satisfied";
			temp0.AnimationHungry=	"an_cow_001_hunger_1";
			temp0.AnimationOther=	"an_cow_001_digging:an_cow_001_swingtail:an_cow_001_alittle:an_cow_001_normal";
			msData.Add(temp0.key,temp0);

			temp0 = new P003AnimalTemplate();
			temp0.key=	"Cow:1";
			temp0.GameObjectName=	"an_cow_001_lod_2";
			temp0.FeedGameObjectName=	"sc_obj_011";
			temp0.Coins=	50;
			temp0.AnimationWalk=	"an_cow_001_walk";
			temp0.AnimationWalkTime=	8f;
			temp0.AnimationEat=	"an_cow_001_eat";
			temp0.AnimationEatHappy=	"an_cow_001_satisfied";
			temp0.AnimationHungry=	"an_cow_001_hunger_1";
			temp0.AnimationOther=	"an_cow_001_digging:an_cow_001_swingtail:an_cow_001_alittle:an_cow_001_normal";
			msData.Add(temp0.key,temp0);

			temp0 = new P003AnimalTemplate();
			temp0.key=	"Sheep:0";
			temp0.GameObjectName=	"an_sheep_001_lod_1";
			temp0.FeedGameObjectName=	"sc_obj_012";
			temp0.Coins=	50;
			temp0.AnimationWalk=	"an_sheep_001_walk";
			temp0.AnimationWalkTime=	8f;
			temp0.AnimationEat=	"an_sheep_001_eat";
			temp0.AnimationEatHappy=	"an_sheep_001_satisfied";
			temp0.AnimationHungry=	"an_sheep_001_hunger";
			temp0.AnimationOther=	"an_sheep_001_digging:an_sheep_001_normal:an_sheep_001_carrythehoof";
			msData.Add(temp0.key,temp0);

			temp0 = new P003AnimalTemplate();
			temp0.key=	"Sheep:1";
			temp0.GameObjectName=	"an_sheep_001_lod_2";
			temp0.FeedGameObjectName=	"sc_obj_012";
			temp0.Coins=	50;
			temp0.AnimationWalk=	"an_sheep_001_walk";
			temp0.AnimationWalkTime=	5f;
			temp0.AnimationEat=	"an_sheep_001_eat";
			temp0.AnimationEatHappy=	"an_sheep_001_satisfied";
			temp0.AnimationHungry=	"an_sheep_001_hunger";
			temp0.AnimationOther=	"an_sheep_001_digging:an_sheep_001_normal:an_sheep_001_carrythehoof";
			msData.Add(temp0.key,temp0);
			


		}
		return msData;
	}
	
	public static P003AnimalTemplate Tem(params object[] keys)
	{
		Dic();
		// Tem() with no arguments throws IndexOutOfRangeException; Tem("Pig", 3) builds "Pig:3",
		// which has no entry, so it returns null.
		StringBuilder sb = new StringBuilder(keys[0].ToString());
		if(keys.Length>1)
		{
			for(int i=1;i<keys.Length;i++)
			{
				sb.Append(":").Append(keys[i].ToString());
			}
		}
		P003AnimalTemplate objek;
		if(msData.TryGetValue(sb.ToString(),out objek))
		{
			return objek;
		}
		return null;
	}
}
