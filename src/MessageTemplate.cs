/*
 * Stores prompt and notice texts as an in-code table keyed by ids C001 to C010. Dic fills the
 * static dictionary on first use and returns it, and Tem and Lis call it first. Tem joins its
 * arguments with ':' and does an exact lookup, returning null for an unknown id; Lis returns
 * entries whose key starts with the given segments, or all ten when called with none.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class MessageTemplate
{
	public string key; //key 
	public string Text; //Text 
	
	protected static Dictionary<string, MessageTemplate> msData =new Dictionary<string, MessageTemplate>();
	protected static bool msIsInit = false;
	
	public static List<MessageTemplate> Lis(params object[] keys)
	{

		Dic();
		string sk = string.Empty;
		
		foreach(var k in keys)
		{
			sk += k.ToString()+":";
		}
		
		List<MessageTemplate> res = new List<MessageTemplate>();
		foreach(var v in msData)
		{
			// Ids have one part, so Lis("C00") builds "C00:" and matches nothing; only a full id
			// such as "C003" finds its entry.
			if((v.Key.ToString()+":").StartsWith(sk))
			{
				res.Add(v.Value);
			}
		}
		
		return res;
	}
	
	public static Dictionary<string, MessageTemplate> Dic()
    {
		if(!msIsInit)
		{
			msIsInit = true;


			MessageTemplate temp0 = new MessageTemplate();
			temp0.key=	"C001";
			temp0.Text=	"Please wait a moment, let's do something else.";
			msData.Add(temp0.key,temp0);

			temp0 = new MessageTemplate();
			temp0.key=	"C002";
			temp0.Text=	"Sorry, the coins are not enough. Hurry to earn more!";
			msData.Add(temp0.key,temp0);

			temp0 = new MessageTemplate();
			temp0.key=	"C003";
			temp0.Text=	"Are you sure to cancel this order?";
			msData.Add(temp0.key,temp0);

			temp0 = new MessageTemplate();
			temp0.key=	"C004";
			temp0.Text=	"Hey, your barn is full. Get the storage increased now. ";
			msData.Add(temp0.key,temp0);

			temp0 = new MessageTemplate();
			temp0.key=	"C005";
			// The leading spaces are part of the stored text and are kept as written.
			temp0.Text=	"       Are you sure?";
			msData.Add(temp0.key,temp0);

			temp0 = new MessageTemplate();
			temp0.key=	"C006";
			temp0.Text=	"It's not over, are you sure to go back?";
			msData.Add(temp0.key,temp0);

			temp0 = new MessageTemplate();
			temp0.key=	"C007";
			temp0.Text=	"It can not be placed here.";
			msData.Add(temp0.key,temp0);

			temp0 = new MessageTemplate();
			temp0.key=	"C008";
			// {0} is a composite-format placeholder: string.Format(Text, 50) gives "You'll get 50G
			// by selling this, are you sure?".
			temp0.Text=	"You'll get {0}G by selling this, are you sure?";
			msData.Add(temp0.key,temp0);

			temp0 = new MessageTemplate();
			temp0.key=	"C009";
			temp0.Text=	"Oh, you're short of fodder, wanna make some now?";
			msData.Add(temp0.key,temp0);

			temp0 = new MessageTemplate();
			temp0.key=	"C010";
			temp0.Text=	"The resources are not enough.";
			msData.Add(temp0.key,temp0);
			


		}
		return msData;
	}
	
	public static MessageTemplate Tem(params object[] keys)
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
		MessageTemplate objek;
		if(msData.TryGetValue(sb.ToString(),out objek))
		{
			return objek;
		}
		return null;
	}
}
