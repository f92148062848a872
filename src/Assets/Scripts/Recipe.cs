/*
 * Stores a result name with up to four ingredient strings and checks whether another recipe uses
 * the same ingredients in any order.
 */
using System.Collections.Generic;

public class Recipe{
	public List<string> ingredients = new List<string> ();
	public string result;

	public Recipe(string name){
		result = name;
	}

	public void createRecipe(string ing1, string ing2 ="", string ing3 ="", string ing4 = ""){
		if (ing1 != string.Empty)ingredients.Add (ing1);
		if (ing2 != string.Empty)ingredients.Add (ing2);
		if (ing3 != string.Empty)ingredients.Add (ing3);
		if (ing4 != string.Empty)ingredients.Add (ing4);
	}

	public bool validateRecipe(Recipe recipe){  
		if (recipe.ingredients.Count != ingredients.Count)
			return false;
		
		// Removing from a copy makes duplicates count: {a,a} fails against {a,b} though the counts
		// match.
		List<string> left = new List<string> (ingredients);
		for (int i=0; i< recipe.ingredients.Count; i++) {

			if(!left.Remove(recipe.ingredients[i])){
				return false;
			}
		}

		return true; 
	}
}
