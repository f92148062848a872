/*
 * Base for UI panels. Awake caches every descendant GameObject, inactive ones included, for lookup
 * by name, and show and hide switch the hierarchy on or off. Subclasses override freeze, unfreeze
 * and refresh, and show calls refresh and unfreeze before activating.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Gui : MonoBehaviour 
{
	protected static string language_sheet_general = "General";
    protected List<GameObject> gameObjects;
    CanvasGroup canvas_group;

	public virtual void show()
	{
		refresh ();
		unfreeze ();
		Active (true);
	}
    
	public virtual void hide()
	{
		Active(false);
		// Active(false) also switches off this object, because GetComponentsInChildren includes
		// the root, so the object is turned back on here and only its descendants stay hidden.
		this.gameObject.SetActive(true);
	}
	
	public virtual void freeze(){}
	public virtual void unfreeze(){}
	public virtual void refresh(){}
	
	protected void Active(bool state)
	{
		Transform[] childs = this.gameObject.GetComponentsInChildren<Transform> ( true);
		
		foreach (Transform child in childs) 
		{
			child.gameObject.SetActive(state);
		}
	}
    
    protected GameObject getChild(string name)
    {
        // Returns the first match in hierarchy order. With no match, indexing the empty list
        // throws, and getComponentInChildren turns that into null.
        return gameObjects.FindAll(objective => objective.name == name)[0];
    }

    protected T getComponentInChildren<T>(string name) where T : Component
    {
        try
        {
            return this.getChild(name).GetComponent<T>();
        }
        catch (System.Exception)
        {
            return null;
        }
    }
    
    protected virtual void Awake()
    {
        Transform[] childs = this.gameObject.GetComponentsInChildren<Transform>(true);
        gameObjects = new List<GameObject>();
        canvas_group = GetComponent<CanvasGroup>();

        foreach (Transform child in childs)
        {
            gameObjects.Add(child.gameObject);
        }
    }
}
