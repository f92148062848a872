/*
 * Extension helpers for Unity transforms and strings: recursive or one-level lookup of children by
 * name, setting only the local Y coordinate, Contains with a chosen comparison, and turning
 * #-delimited spans into colour-tag markup.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Extensions
{
	public static void SetLocalPosY(this Transform trans, float y)
	{
		Vector3 pos = trans.localPosition;
		pos.y = y;
		trans.localPosition = pos;
	}
	
	//EXTENSIONS
	
	/// <param name="target">Target.</param>
	/// <param name="name">Name.</param>
	public static Transform FindChildByName(this Transform target, string name)
	{
		// Depth-first search that checks the node itself before its children, so an object whose
		// own name matches is returned as its own result, and the result is null when nothing
		// matches.
		if ( target.name == name )
				return target;
		for ( int i = 0; i < target.childCount; ++i )
        {
            Transform found = FindChildByName(target.GetChild(i), name);
            if ( found != null )
                return found;
        }
		return null;
	}
	
	
	/// <param name="target">Achar o elemento no transform</param>
	/// <param name="startsWith">Termo a ser buscado</param>
	public static Transform FindChildStartingWith(this Transform target, string startsWith)
	{
		if ( target.name.StartsWith (startsWith) )
				return target;
		for ( int i = 0; i < target.childCount; ++i )
        {
            Transform found = FindChildStartingWith(target.GetChild(i), startsWith);
            if ( found != null )
                return found;
        }
		return null;
	}
	
	public static List<Transform> FindChildsStartingWith(this Transform target, string startsWith)
	{
		// Looks only at direct children, not deeper descendants, and keeps them in sibling order.
		List<Transform> filhos = new List<Transform>();
		
		for ( int i = 0; i < target.childCount; ++i)
		{
			Transform filho = target.GetChild (i);
			if(filho.name.StartsWith (startsWith))
			{
				filhos.Add (filho);
			}
		}
		
		return filhos;
	}
	
	public static List<Transform> FindChildsContains(this Transform target, string containsName)
	{
		List<Transform> filhos = new List<Transform>();
		
		for ( int i = 0; i < target.childCount; ++i)
		{
			Transform filho = target.GetChild(i);
			
			if(filho.name.Contains(containsName))
			{
				filhos.Add(filho);
			}
		}
		
		return filhos;
	}
	
	public static bool Contains(this string source, string toCheck, System.StringComparison comp) 
	{
	    // Contains with a chosen comparison, so "Score".Contains("score",
	    // StringComparison.OrdinalIgnoreCase) is true.
	    return source.IndexOf(toCheck, comp) >= 0;
	}
	
	/// <param name="source">Texto a ser formatado</param>
	/// <param name="hl_color">Cor dos caracteres destacados</param>
	public static string ImportantCharactersFormat(this string source, string hl_color = "00c2d4")
	{
		bool highlight = false;
		char[] chars = source.ToCharArray();
		string new_text = string.Empty;
		char label = "#".ToCharArray()[0];
		
		for ( int i = 0; i < chars.Length; ++i)
		{
			// Each # is dropped and switches highlighting on or off, so "a#bc#d" becomes
			// "a[00c2d4]bc[-]d", while an unpaired # leaves the colour tag open.
			if(chars[i] == label)
			{
				if(!highlight)
				{
					highlight = true;
					new_text = new_text+"["+hl_color+"]";
				}
				else
				{			 
					highlight = false;
					new_text +="[-]";
				}
			}
			else
			{
				new_text += chars[i];
			}
		}
		
		return new_text;
	}
}
