// Stand-in for the PlistCS plist reader: hands the file on to plist-cil and returns plain values.
using System;
using System.Collections.Generic;
using Claunia.PropertyList;

namespace PlistCS
{
	public static class Plist
	{
		/// <summary>
		/// Reads an xml, binary or text plist file.
		/// </summary>
		public static object readPlist(string path)
		{
			return ToPlain(PropertyListParser.Parse(path));
		}

		/// <summary>
		/// Reads a plist held in memory.
		/// </summary>
		public static object readPlist(byte[] data)
		{
			return ToPlain(PropertyListParser.Parse(data));
		}

		// Dictionaries and arrays become Dictionary<string, object> and List<object>; integers
		// become int (long when too large), reals double.
		static object ToPlain(NSObject obj)
		{
			if (obj is NSDictionary)
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (KeyValuePair<string, NSObject> pair in (NSDictionary)obj)
					dict[pair.Key] = ToPlain(pair.Value);
				return dict;
			}
			if (obj is NSArray)
			{
				List<object> list = new List<object>();
				foreach (NSObject item in (NSArray)obj)
					list.Add(ToPlain(item));
				return list;
			}
			if (obj is NSString)
				return ((NSString)obj).Content;
			if (obj is NSNumber)
			{
				NSNumber number = (NSNumber)obj;
				if (number.isBoolean())
					return number.ToBool();
				if (number.isReal())
					return number.ToDouble();
				long value = number.ToLong();
				if (value >= int.MinValue && value <= int.MaxValue)
					return (int)value;
				return value;
			}
			if (obj is NSDate)
				return ((NSDate)obj).Date;
			if (obj is NSData)
				return ((NSData)obj).Bytes;
			return null;
		}
	}
}
