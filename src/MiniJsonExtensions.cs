/*
 * Extension methods that encode a Hashtable or string dictionary to JSON, and decode a JSON string
 * back, through MiniJSON_InAPP.
 */
using System.Collections;
using System.Collections.Generic;

/**
 * This Class Can be used to map json objects manually
 * */
public static class MiniJsonExtensions {
	public static string toJson( this Hashtable obj ) {
		return MiniJSON_InAPP.jsonEncode( obj );
	}

	public static string toJson( this Dictionary<string,string> obj ) {
		return MiniJSON_InAPP.jsonEncode( obj );
	}

	public static ArrayList arrayListFromJson( this string json ) {
		// The as cast returns null instead of throwing when the decoded value is not an ArrayList.
		return MiniJSON_InAPP.jsonDecode( json ) as ArrayList;
	}


	public static Hashtable hashtableFromJson( this string json ) {
		return MiniJSON_InAPP.jsonDecode( json ) as Hashtable;
	}
}
