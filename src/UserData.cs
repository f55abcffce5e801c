/*
 * Stores user settings as PlayerPrefs strings. DataValue wraps a string, and its implicit casts
 * turn it to and from float, double, bool and int. Every value goes through ToString on the way in
 * and Parse on the way out.
 */
using UnityEngine;

public class DataValue {
	public string RealValue { get; set;}
	
	#region implicit cast
	public static implicit operator DataValue(string   s){ return new DataValue{RealValue = s};}
	public static implicit operator DataValue(float    s){ return new DataValue{RealValue = s.ToString()};}
	public static implicit operator DataValue(bool     s){ return new DataValue{RealValue = s.ToString()};}
	public static implicit operator DataValue(double   s){ return new DataValue{RealValue = s.ToString()};}
	public static implicit operator DataValue(int      s){ return new DataValue{RealValue = s.ToString()};}
	
	
	/// <summary>
	/// A null DataValue throws NullReferenceException here and in every cast below.
	/// </summary>
	public static implicit operator string (DataValue dv) { return dv.RealValue ; }
	public static implicit operator float  (DataValue dv) { return float .Parse(dv.RealValue); }
	public static implicit operator double (DataValue dv) { return double.Parse(dv.RealValue); }
	public static implicit operator bool   (DataValue dv) { return bool  .Parse(dv.RealValue); }
	/// <summary>
	/// Parse throws FormatException when the stored text is not a valid number or bool, for example
	/// "" from a missing key.
	/// </summary>
	public static implicit operator int    (DataValue dv) { return int   .Parse(dv.RealValue); }
	#endregion
}

public class UserData : Singleton<UserData> {
	public DataValue GetValue (string key){
		// A missing key yields "", which converts to string but fails in every numeric or bool
		// cast.
		return PlayerPrefs.GetString(key);
	}
	
	public DataValue GetValue (string key, DataValue defaultValue){
		// A null defaultValue throws in the string conversion.
		return PlayerPrefs.GetString(key, defaultValue);
	}
	
	public void SetValue(string key, DataValue value){
		PlayerPrefs.SetString (key, value);
		// Saves to disk on every set, so each write persists right away.
		PlayerPrefs.Save ();
	}
}
