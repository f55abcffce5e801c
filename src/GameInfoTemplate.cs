/*
 * Holds reward and loading data as an in-code table with one-part keys such as "P001", "Home" or
 * "Gift". Each entry carries coins, an optional goods id with its count, a score, achievement ids
 * with points, several id strings, and a loading logo with tips. Dic fills the static dictionary
 * on its first call and returns it, and Tem and Lis call Dic first. No key here contains ':', so
 * Tem with one argument is the direct lookup and Lis with one argument returns at most one entry.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class GameInfoTemplate
{
	public string key; //key 
	/// <summary>
	/// Coins is 120, 90 or 0 in this data; only P001, P002, P004, P005 and P007 give coins.
	/// </summary>
	public int Coins; //Coins 
	/// <summary>
	/// Empty when the entry grants no goods; in this data every non-empty GoodsId comes with
	/// GoodsCount 1 and every empty one with 0.
	/// </summary>
	public string GoodsId; //GoodsId 
	public int GoodsCount; //GoodsCount 
	public int Score; //Score 
	/// <summary>
	/// One or two achievement ids; a pair is joined by ':', as in "A002:A017", so a reader has to
	/// split on ':' to get both.
	/// </summary>
	public string Achievement; //Achievement 
	/// <summary>
	/// 1 in every entry except Home, which has 0.
	/// </summary>
	public int AchievementPoint; //AchievementPoint 
	public string CDGame; //CDGame 
	public string Task; //Task 
	public string PopupTask; //PopupTask 
	public string LoadingLogo; //LoadingLogo 
	/// <summary>
	/// Several tips packed into one string and separated by '$'; empty when the entry has no tips.
	/// </summary>
	public string LoadingTip; //LoadingTip 
	
	/// <summary>
	/// Shared static table; Dic returns this same object, so anything a caller adds or removes is
	/// seen by later Tem and Lis calls.
	/// </summary>
	protected static Dictionary<string, GameInfoTemplate> msData =new Dictionary<string, GameInfoTemplate>();
	protected static bool msIsInit = false;
	
	public static List<GameInfoTemplate> Lis(params object[] keys)
	{

		Dic();
		string sk = string.Empty;
		
		foreach(var k in keys)
		{
			sk += k.ToString()+":";
		}
		
		List<GameInfoTemplate> res = new List<GameInfoTemplate>();
		foreach(var v in msData)
		{
			// Keys here have one part, so Lis("P001") builds "P001:" and matches only the key
			// "P001" itself; Lis() with an empty prefix returns all eighteen entries.
			if((v.Key.ToString()+":").StartsWith(sk))
			{
				res.Add(v.Value);
			}
		}
		
		return res;
	}
	
	public static Dictionary<string, GameInfoTemplate> Dic()
    {
		if(!msIsInit)
		{
			// Set before filling so the block runs once; a second entry with a key already present
			// would make Dictionary.Add throw ArgumentException during this first fill.
			msIsInit = true;


			GameInfoTemplate temp0 = new GameInfoTemplate();
			// In the Home entry every field except LoadingLogo and LoadingTip is zero or empty.
			temp0.key=	"Home";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	0;
			temp0.Achievement=	string.Empty;
			temp0.AchievementPoint=	0;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	"loading_fanhui";
			// Split on '$', this string yields five tips.
			temp0.LoadingTip=	"Tip: You can place some items anywhere by long-pressing and dragging them.$Tip: The best way to earn coins is to complete the orders.$Tip: You can expand your farmland by cutting down the trees.$Tip: Feel free to learn the decoration styles from your friends' farms.$Tip: You can cancel the orders if you don't want to complete them.";
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"P001";
			temp0.Coins=	120;
			temp0.GoodsId=	"S004";
			temp0.GoodsCount=	1;
			temp0.Score=	3;
			temp0.Achievement=	"A002:A017";
			temp0.AchievementPoint=	1;
			// Where CDGame or PopupTask is set, it equals the entry's own key, as "P001" does
			// here; entries without them leave the string empty.
			temp0.CDGame=	"P001";
			temp0.Task=	string.Empty;
			temp0.PopupTask=	"P001";
			temp0.LoadingLogo=	"loading_01";
			temp0.LoadingTip=	"Tip:After one piggy was cured, you need to take a break before curing another one.$Tip:You can place some items anywhere by long-pressing and dragging them.";
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"P002";
			temp0.Coins=	90;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	3;
			temp0.Achievement=	"A012";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	"P002";
			temp0.Task=	string.Empty;
			temp0.PopupTask=	"P002";
			temp0.LoadingLogo=	"loading_04";
			temp0.LoadingTip=	"Tip:Hey, how about getting your corrals decorated.$Tip:The best way to earn coins is to complete the orders.";
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			// P003 has no loading logo or tips and grants no coins, only score and achievements;
			// P008 follows the same pattern.
			temp0.key=	"P003";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	3;
			temp0.Achievement=	"A007:A022";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	string.Empty;
			temp0.LoadingTip=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"P004";
			temp0.Coins=	120;
			temp0.GoodsId=	"S006";
			temp0.GoodsCount=	1;
			temp0.Score=	3;
			temp0.Achievement=	"A006:A021";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	"P004";
			temp0.Task=	string.Empty;
			temp0.PopupTask=	"P004";
			temp0.LoadingLogo=	"loading_07";
			temp0.LoadingTip=	"Tip: Please feed the sheep with their favorite carrots before you shear them.$Tip: You can expand your farmland by cutting down the trees.";
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"P005";
			temp0.Coins=	120;
			temp0.GoodsId=	"S005";
			temp0.GoodsCount=	1;
			temp0.Score=	3;
			temp0.Achievement=	"A005:A020";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	"P005";
			temp0.Task=	string.Empty;
			temp0.PopupTask=	"P005";
			temp0.LoadingLogo=	"loading_02";
			temp0.LoadingTip=	"Tip: Watch out! You should milk the cows gently, or they will be angry.$Tip: If the cows get angry, please pet and calm them down.$Tip: You can cancel the orders if you don't want to complete them.";
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"P006";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			// P006 has the highest Score, 4, and is the only entry with a Task id; P008 to P010
			// give 2, the other P entries 3, and the entries after P010 give 0.
			temp0.Score=	4;
			temp0.Achievement=	string.Empty;
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	"M001";
			temp0.PopupTask=	"P006";
			temp0.LoadingLogo=	"loading_05";
			temp0.LoadingTip=	"Tip: Please notice that the stock of each kind of goods is limited.$Tip: Don't forget to check the storage of your barn which can be increased. ";
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"P007";
			temp0.Coins=	90;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	3;
			temp0.Achievement=	"A013";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	"loading_04";
			temp0.LoadingTip=	"Tip: The land may become dirty after you grow crops a few times there.$Tip: You can't get the best vegetables without clearing the land.$Tip: The best way to earn coins is to complete the orders.";
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"P008";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	2;
			temp0.Achievement=	"A003:A018";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	string.Empty;
			temp0.LoadingTip=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"P009";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	2;
			temp0.Achievement=	"A004:A019";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	"P009";
			temp0.LoadingLogo=	"loading_06";
			temp0.LoadingTip=	"Tip: You can expand your farmland by cutting down the trees.$Tip: You can place some items anywhere by long-pressing and dragging them.$Tip: Feel Free to learn the decoration styles from your friends' farms.";
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"P010";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	2;
			temp0.Achievement=	string.Empty;
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	"P010";
			temp0.LoadingLogo=	"loading_03";
			temp0.LoadingTip=	"Tip: Please try to store more fodder, or you'll run out of it to feed the animals.$Tip: You can cancel the orders if you don't want to complete them.$Tip: Feel Free to learn the decoration styles from your friends' farms.";
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			// From here on the keys are not P-numbered; these entries carry only an achievement id
			// or pair and one point, with every other field zero or empty.
			temp0.key=	"TaskCar";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	0;
			temp0.Achievement=	"A001:A016";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	string.Empty;
			temp0.LoadingTip=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"BuyFence";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	0;
			temp0.Achievement=	"A008";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	string.Empty;
			temp0.LoadingTip=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"BuyOneTypeDecorate";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	0;
			temp0.Achievement=	"A009:A023";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	string.Empty;
			temp0.LoadingTip=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"BuyOneDecorate";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	0;
			temp0.Achievement=	"A014";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	string.Empty;
			temp0.LoadingTip=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"Gift";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	0;
			temp0.Achievement=	"A011:A025";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	string.Empty;
			temp0.LoadingTip=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"EarnCoins";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	0;
			temp0.Achievement=	"A010:A024";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	string.Empty;
			temp0.LoadingTip=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameInfoTemplate();
			temp0.key=	"SpentCoins";
			temp0.Coins=	0;
			temp0.GoodsId=	string.Empty;
			temp0.GoodsCount=	0;
			temp0.Score=	0;
			temp0.Achievement=	"A015:A026";
			temp0.AchievementPoint=	1;
			temp0.CDGame=	string.Empty;
			temp0.Task=	string.Empty;
			temp0.PopupTask=	string.Empty;
			temp0.LoadingLogo=	string.Empty;
			temp0.LoadingTip=	string.Empty;
			msData.Add(temp0.key,temp0);
			


		}
		return msData;
	}
	
	public static GameInfoTemplate Tem(params object[] keys)
	{
		Dic();
		// keys[0] must exist: Tem() with no arguments throws IndexOutOfRangeException, and a null
		// argument throws on ToString.
		StringBuilder sb = new StringBuilder(keys[0].ToString());
		if(keys.Length>1)
		{
			// Two arguments, as in Tem("P", "001"), build "P:001", which matches no key here
			// because keys in this table have one part.
			for(int i=1;i<keys.Length;i++)
			{
				sb.Append(":").Append(keys[i].ToString());
			}
		}
		GameInfoTemplate objek;
		// Exact match on the joined key; Tem("P011") or any other missing key returns null rather
		// than throwing.
		if(msData.TryGetValue(sb.ToString(),out objek))
		{
			return objek;
		}
		return null;
	}
}
