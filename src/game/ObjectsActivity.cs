/*
 * Keeps the game's item inventories and saves their quantities through AppPlayerPrefs. Awake sorts
 * CharacterObjectsManager's objects into shop, pantry and per-character lists, and adds each saved
 * quantity onto the item's starting quantity. changeObjectQuantity both adjusts a quantity and
 * records it, keyed by list and index. Two shopping-bag lists hold bought items until
 * addShoppingBagObjectsToPantry moves them into the pantry.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsActivity : Activity
{
	protected static ObjectsActivity _instance;
	public CharacterObject empty_hands;
	public CharacterObject shopping_bag;
	public CharacterObjectsManager objects_manager;
	public List<CharacterObject> shop_objects = new List<CharacterObject>();
	public List<CharacterObject> pantry_objects = new List<CharacterObject>();
	public List<List<CharacterObject>> shopping_bag_objects = new List<List<CharacterObject>>();
	List<string> list_characters = new List<string>();
	public Dictionary<string, List<CharacterObject>> characters_objects = new Dictionary<string, List<CharacterObject>>();

	public static ObjectsActivity getInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject("ObjectsActivity").gameObject.AddComponent<ObjectsActivity>();
			ActivityManager.getInstance().register(_instance);
			moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		return _instance;
	}
	
	public override bool init()
	{
		if ((_state == State.OPENED) || (_state == State.OPENING))
		{
			return true;
		}

		setState = State.OPENED;
		return true;
	}
	
	public override bool finish()
	{
		if ((_state == State.CLOSED) || (_state == State.CLOSING))
		{
			return true;
		}

		setState = State.CLOSED;
		return true;
	}
	
	void Awake()
	{
		list_characters.Add("Worker");
		list_characters.Add("Fire");
		list_characters.Add("Police");
		list_characters.Add("Post");
		list_characters.Add("Doctor");
		list_characters.Add("Chef");
		objects_manager = GameObject.Find("/CityObjects").GetComponent<CharacterObjectsManager>();
		// Entries 0 and 1 are taken as empty hands and shopping bag, so the manager needs at least
		// two objects, and sorting starts at index 2.
		empty_hands = objects_manager.the_objects[0];
		shopping_bag = objects_manager.the_objects[1];
		for (int i = 2; i < objects_manager.the_objects.Count; i++)
		{
			string key = is_a_character(objects_manager.the_objects[i].users);
			// Shop items go into both the shop and pantry lists as separate entries, each with its
			// own saved quantity. Save keys use the position in the list, so reordering the
			// manager's objects would attach saved values to different items.
			if (objects_manager.the_objects[i].users == "Shop")
			{
				shop_objects.Add(objects_manager.the_objects[i]);
				pantry_objects.Add(objects_manager.the_objects[i]);
				int index = shop_objects.Count - 1;
				changeObjectQuantity(shop_objects, index, int.Parse(AppPlayerPrefs.getValue("shop_objects_" + index + "_quantity", AppPlayerPrefs.PARAM_TYPE.INT)));
				index = pantry_objects.Count - 1;
				changeObjectQuantity(pantry_objects, index, int.Parse(AppPlayerPrefs.getValue("pantry_objects_" + index + "_quantity", AppPlayerPrefs.PARAM_TYPE.INT)));
			}
			else if (key != "")
			{
				if (!characters_objects.ContainsKey(key))
				{
					characters_objects.Add(key, new List<CharacterObject>());
				}
				characters_objects[key].Add(objects_manager.the_objects[i]);
				// Awake restores saved quantities only for Chef items.
				if (key == "Chef")
				{
					int index = characters_objects[key].Count - 1;
					changeObjectQuantity(characters_objects[key], index, int.Parse(AppPlayerPrefs.getValue("characters_objects_" + key + "_" + index + "_quantity", AppPlayerPrefs.PARAM_TYPE.INT)), "characters_objects_" + key + "_");
				}
			}
		}

		// Two bags exist, so bag numbers 1 and 2 are valid.
		shopping_bag_objects.Add(new List<CharacterObject>());
		shopping_bag_objects.Add(new List<CharacterObject>());
	}

	string is_a_character(string key)
	{
		for (int i = 0; i < list_characters.Count; i++)
		{
			if (key == list_characters[i])
			{
				return list_characters[i];
			}
		}
		return "";
	}

	public int getObjectID(List<CharacterObject> objects, string _key)
	{
		for (int i = 0; i < objects.Count; i++)
		{
			if (objects[i].name == _key)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Adds quantity as a delta, stores the changed element back at the same index, and records the
	/// new total. The shop and pantry lists, matched by reference, force their own save prefix;
	/// other lists use the caller's key. Example: pantry index 3 holding 2, with a delta of 5,
	/// gives 7, saved as pantry_objects_3_quantity.
	/// </summary>
	public int changeObjectQuantity(List<CharacterObject> objects, int id, int quantity, string key = "")
	{
		CharacterObject tmp = objects[id];
		tmp.quantity += quantity;
		objects[id] = tmp;
		if (objects.Equals(shop_objects))
		{
			key = "shop_objects_";
		}
		else if (objects.Equals(pantry_objects))
		{
			key = "pantry_objects_";
		}
		AppPlayerPrefs.recordValue(key + id + "_quantity", tmp.quantity.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
		return tmp.quantity;
	}

	/// <summary>
	/// For an unknown name getObjectID gives -1, and indexing the list with it throws.
	/// </summary>
	public int changeObjectQuantity_by_name(List<CharacterObject> objects, string _key, int quantity, string key = "")
	{
		return changeObjectQuantity(objects, getObjectID(objects, _key), quantity, key);
	}

	/// <summary>
	/// id_shopping_bag is 1-based. Each bag item adds its quantity to every pantry item of the same
	/// name; bag items with no match are lost when the bag is cleared.
	/// </summary>
	public void addShoppingBagObjectsToPantry(int id_shopping_bag)
	{
		for (int i = 0; i < shopping_bag_objects[id_shopping_bag - 1].Count; i++)
		{
			for (int j = 0; j < pantry_objects.Count; j++)
			{
				if (shopping_bag_objects[id_shopping_bag - 1][i].name == pantry_objects[j].name)
				{
					changeObjectQuantity(pantry_objects, j, shopping_bag_objects[id_shopping_bag - 1][i].quantity);
				}
			}
		}
		shopping_bag_objects[id_shopping_bag - 1].Clear();
	}
}
