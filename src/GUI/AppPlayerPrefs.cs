/*
 * Typed wrapper over Unity PlayerPrefs that passes every value as a string, plus a first-launch
 * setup and a parser for vector text.
 */
using UnityEngine;

public static class AppPlayerPrefs 
{
	public enum PARAM_TYPE
	{
		STRING,
		INT,
		BOOL,
		FLOAT
	}
	
	public static string language
	{
		set
		{
			// The language is stored only if Language accepts the switch, so the stored key keeps
			// its last accepted value.
			if(Language.SwitchLanguage(value))
				PlayerPrefs.SetString("lang",value);
		}
		get
		{
			return PlayerPrefs.GetString("lang");
		}
	}

	public static void checkFirstInit()
	{
		string first_init = AppPlayerPrefs.getValue("firstInit", PARAM_TYPE.INT);

		// On a fresh install GetInt returns 0, so "0" differs from "1" and the defaults are
		// written, with the flag written last.
		if(first_init != "1"){

			AppPlayerPrefs.language = Language.CurrentLanguage().ToString();
			AppPlayerPrefs.recordValue ("music", "1", PARAM_TYPE.INT);

			AppPlayerPrefs.recordValue("firstInit", "1", PARAM_TYPE.INT);
		}
	}
	
	public static void recordValue(string key , string value, PARAM_TYPE type)
	{
		if(type == PARAM_TYPE.STRING)
		{			
			PlayerPrefs.SetString(key, value);
		}
		if(type == PARAM_TYPE.INT)
		{
			// BOOL is stored as an int as well, so callers pass "0" or "1", and int.Parse throws
			// on any other text.
			PlayerPrefs.SetInt(key, int.Parse(value));
		}
		if(type == PARAM_TYPE.BOOL)
		{
			PlayerPrefs.SetInt(key, int.Parse(value));
		}
		if(type == PARAM_TYPE.FLOAT)
		{
			PlayerPrefs.SetFloat(key, float.Parse(value));
		}
		
		PlayerPrefs.Save();
	}
	
	public static string getValue(string key, PARAM_TYPE type)
	{
		string value = string.Empty;
		
		if(type == PARAM_TYPE.STRING)
		{ 
			value = PlayerPrefs.GetString(key);
		}
		if(type == PARAM_TYPE.INT)
		{
			value = PlayerPrefs.GetInt(key).ToString();
		}
		if(type == PARAM_TYPE.BOOL)
		{
			value = PlayerPrefs.GetInt(key).ToString();
		}
		if(type == PARAM_TYPE.FLOAT)
		{
			value = PlayerPrefs.GetFloat(key).ToString();
		}
		
		return value;
	}
	
	public static Vector3 getVector3(string rString)
	{
		// Expects text like "(1.5, 2, -3)": it drops the first and last characters, splits on
		// commas and parses each part with invariant culture, which gives (1.5, 2, -3).
		string[] temp = rString.Substring(1, rString.Length-2).Split(','); 
		float x = float.Parse(temp[0], System.Globalization.CultureInfo.InvariantCulture); 
		float y = float.Parse(temp[1], System.Globalization.CultureInfo.InvariantCulture); 
		float z = float.Parse(temp[2], System.Globalization.CultureInfo.InvariantCulture);
		return new Vector3(x, y, z);
	}
}
