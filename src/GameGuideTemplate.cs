/*
 * Keeps the guide lines shown to the player as an in-code table of text and sound keys, indexed by
 * two-part ids such as "Home:3". Dic fills the static dictionary once and returns it, and Tem and
 * Lis both call it before reading. Tem joins its arguments with ':' for an exact lookup, so
 * Tem("Home", 3) finds "Home:3", while Lis returns every entry under a leading segment.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class GameGuideTemplate
{
	public string key; //key 
	public string Text; //Text 
	public string SoundKey; //SoundKey 
	
	protected static Dictionary<string, GameGuideTemplate> msData =new Dictionary<string, GameGuideTemplate>();
	protected static bool msIsInit = false;
	
	public static List<GameGuideTemplate> Lis(params object[] keys)
	{

		Dic();
		string sk = string.Empty;
		
		foreach(var k in keys)
		{
			sk += k.ToString()+":";
		}
		
		List<GameGuideTemplate> res = new List<GameGuideTemplate>();
		foreach(var v in msData)
		{
			// With Lis("Home") the prefix is "Home:", so the eight Home entries match and "P001:1"
			// does not; Lis() with no arguments has an empty prefix and returns all ten entries.
			if((v.Key.ToString()+":").StartsWith(sk))
			{
				res.Add(v.Value);
			}
		}
		
		return res;
	}
	
	public static Dictionary<string, GameGuideTemplate> Dic()
    {
		if(!msIsInit)
		{
			// The flag flips before filling, so the entries below are added once per process.
			msIsInit = true;


			GameGuideTemplate temp0 = new GameGuideTemplate();
			temp0.key=	"Home:1";
			temp0.Text=	"Welcome to my little dream farm. Well, it's all yours now. Try to be the real master here.";
			temp0.SoundKey=	"Home:1001";
			msData.Add(temp0.key,temp0);

			temp0 = new GameGuideTemplate();
			temp0.key=	"Home:2";
			temp0.Text=	"First let me show you around. Let's go!";
			temp0.SoundKey=	"Home:1002";
			msData.Add(temp0.key,temp0);

			temp0 = new GameGuideTemplate();
			temp0.key=	"Home:3";
			temp0.Text=	"Look, the poor piggy seems ill. Please try clicking the pigsty to help it. ";
			temp0.SoundKey=	"Home:1003";
			msData.Add(temp0.key,temp0);

			temp0 = new GameGuideTemplate();
			temp0.key=	"Home:4";
			temp0.Text=	"Our truck has come back, let's check the new orders. ";
			temp0.SoundKey=	"Home:1004";
			msData.Add(temp0.key,temp0);

			temp0 = new GameGuideTemplate();
			temp0.key=	"Home:5";
			temp0.Text=	"Hey, your friends invite you to visit their farms, let's go!";
			temp0.SoundKey=	"Home:1005";
			msData.Add(temp0.key,temp0);

			temp0 = new GameGuideTemplate();
			temp0.key=	"Home:6";
			temp0.Text=	"Wow, how nice your friend's farm is! Now try some decorations to make yours more beautiful. ";
			temp0.SoundKey=	"Home:1006";
			msData.Add(temp0.key,temp0);

			temp0 = new GameGuideTemplate();
			temp0.key=	"Home:7";
			temp0.Text=	"no bread, goto bread game.";
			// Some entries, as here, have an empty SoundKey instead of a sound id.
			temp0.SoundKey=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameGuideTemplate();
			temp0.key=	"Home:8";
			temp0.Text=	"Welcome back! You really mean a lot to the farm.";
			// Text keys run to Home:8 while sound keys stop at Home:1007, so this entry's number
			// and its sound number differ.
			temp0.SoundKey=	"Home:1007";
			msData.Add(temp0.key,temp0);

			temp0 = new GameGuideTemplate();
			temp0.key=	"P001:1";
			temp0.Text=	"Please wait, the pig is still ill.";
			temp0.SoundKey=	string.Empty;
			msData.Add(temp0.key,temp0);

			temp0 = new GameGuideTemplate();
			temp0.key=	"P009:1";
			temp0.Text=	"Please wait, you need finish this.";
			temp0.SoundKey=	string.Empty;
			msData.Add(temp0.key,temp0);
			


		}
		return msData;
	}
	
	public static GameGuideTemplate Tem(params object[] keys)
	{
		Dic();
		// An empty argument list throws IndexOutOfRangeException here, and a null element throws
		// on ToString.
		StringBuilder sb = new StringBuilder(keys[0].ToString());
		if(keys.Length>1)
		{
			for(int i=1;i<keys.Length;i++)
			{
				sb.Append(":").Append(keys[i].ToString());
			}
		}
		GameGuideTemplate objek;
		if(msData.TryGetValue(sb.ToString(),out objek))
		{
			return objek;
		}
		return null;
	}
}
