/*
 * Lists gift entries as an in-code table mapping a goods id, or the word "Coins", to a count kept
 * as text. Dic fills the static dictionary once and returns it, and Tem and Lis call Dic before
 * reading. Tem joins its arguments with ':' and looks up that exact key; Lis returns every entry
 * whose key starts with the given segments.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class GiftListTemplate
{
	public string key; //key 
	/// <summary>
	/// A string, not a number: the S entries hold "2", while the Coins entry holds two numbers
	/// joined by ':', so it cannot be parsed as one integer.
	/// </summary>
	public string Count; //Count 
	
	protected static Dictionary<string, GiftListTemplate> msData =new Dictionary<string, GiftListTemplate>();
	protected static bool msIsInit = false;
	
	public static List<GiftListTemplate> Lis(params object[] keys)
	{

		Dic();
		string sk = string.Empty;
		
		foreach(var k in keys)
		{
			sk += k.ToString()+":";
		}
		
		List<GiftListTemplate> res = new List<GiftListTemplate>();
		foreach(var v in msData)
		{
			// Because keys have one part, Lis("S001") returns just that entry and Lis() returns
			// all fifteen.
			if((v.Key.ToString()+":").StartsWith(sk))
			{
				res.Add(v.Value);
			}
		}
		
		return res;
	}
	
	public static Dictionary<string, GiftListTemplate> Dic()
    {
		if(!msIsInit)
		{
			msIsInit = true;


			GiftListTemplate temp0 = new GiftListTemplate();
			temp0.key=	"S001";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S002";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S003";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			// There is no S004 entry, so Tem("S004") returns null.
			temp0 = new GiftListTemplate();
			temp0.key=	"S005";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S006";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S007";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S008";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S009";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S010";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S011";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S012";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S013";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S014";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			temp0.key=	"S015";
			temp0.Count=	"2";
			msData.Add(temp0.key,temp0);

			temp0 = new GiftListTemplate();
			// The only entry whose Count holds more than one number.
			temp0.key=	"Coins";
			temp0.Count=	"280:350";
			msData.Add(temp0.key,temp0);
			


		}
		return msData;
	}
	
	public static GiftListTemplate Tem(params object[] keys)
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
		GiftListTemplate objek;
		if(msData.TryGetValue(sb.ToString(),out objek))
		{
			return objek;
		}
		return null;
	}
}
