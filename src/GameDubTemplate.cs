/*
 * Provides a fixed table of dub lines built in code, each holding display text, a sound key and a
 * hide delay under a short id. Dic fills the shared static dictionary on its first call and
 * returns it, and Tem and Lis call Dic first, so no setup call is needed. Tem joins its arguments
 * with ':' for an exact lookup, and Lis collects the entries whose keys begin with the given
 * segments.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class GameDubTemplate
{
	public string key; //key 
	public string Text; //Text 
	public string SoundKey; //SoundKey 
	public float DelayHide; //DelayHide 
	
	protected static Dictionary<string, GameDubTemplate> msData =new Dictionary<string, GameDubTemplate>();
	protected static bool msIsInit = false;
	
	public static List<GameDubTemplate> Lis(params object[] keys)
	{

		Dic();
		string sk = string.Empty;
		
		foreach(var k in keys)
		{
			sk += k.ToString()+":";
		}
		
		List<GameDubTemplate> res = new List<GameDubTemplate>();
		foreach(var v in msData)
		{
			// Each stored key gets a trailing ':' so matching is by whole segment: Lis("P001")
			// tests "P001:" against "P001:" and matches, while Lis("P00") yields "P00:" and
			// matches nothing.
			if((v.Key.ToString()+":").StartsWith(sk))
			{
				res.Add(v.Value);
			}
		}
		
		return res;
	}
	
	public static Dictionary<string, GameDubTemplate> Dic()
    {
		if(!msIsInit)
		{
			// Set before the entries are added, so later calls skip the fill and return the same
			// dictionary.
			msIsInit = true;


			GameDubTemplate temp0 = new GameDubTemplate();
			temp0.key=	"P001";
			temp0.Text=	"The dirty piggy got sick, let's cure it.";
			temp0.SoundKey=	"P001:1001";
			temp0.DelayHide=	10f;
			msData.Add(temp0.key,temp0);

			temp0 = new GameDubTemplate();
			temp0.key=	"P002";
			temp0.Text=	"What a mess! Let's do a full cleanup. ";
			temp0.SoundKey=	"P002:1001";
			temp0.DelayHide=	10f;
			msData.Add(temp0.key,temp0);

			temp0 = new GameDubTemplate();
			temp0.key=	"P004";
			temp0.Text=	"The lamb's hair grows so fast, why not shave it? ";
			temp0.SoundKey=	"P004:1001";
			temp0.DelayHide=	10f;
			msData.Add(temp0.key,temp0);

			temp0 = new GameDubTemplate();
			temp0.key=	"P005";
			temp0.Text=	"Good! Everything is ready. Let's enjoy milking the cow! ";
			temp0.SoundKey=	"P005:1001";
			temp0.DelayHide=	10f;
			msData.Add(temp0.key,temp0);

			temp0 = new GameDubTemplate();
			temp0.key=	"P006";
			temp0.Text=	"Yeah, you've got a lot of good stuff. Let's put them in order.";
			temp0.SoundKey=	"P006:1001";
			temp0.DelayHide=	10f;
			msData.Add(temp0.key,temp0);

			temp0 = new GameDubTemplate();
			temp0.key=	"P007";
			temp0.Text=	"It's so messy here. We have to clear the trash away!";
			temp0.SoundKey=	"P007:1001";
			temp0.DelayHide=	10f;
			msData.Add(temp0.key,temp0);
			


		}
		return msData;
	}
	
	public static GameDubTemplate Tem(params object[] keys)
	{
		Dic();
		StringBuilder sb = new StringBuilder(keys[0].ToString());
		if(keys.Length>1)
		{
			for(int i=1;i<keys.Length;i++)
			{
				sb.Append(":").Append(keys[i].ToString());
			}
		}
		GameDubTemplate objek;
		// A key with no entry, such as "P003", returns null.
		if(msData.TryGetValue(sb.ToString(),out objek))
		{
			return objek;
		}
		return null;
	}
}
