/*
 * Keeps the children of /Templates as inactive template objects, looked up by name.
 * getTemplateGObyName hands back the template itself, and it stays active only until the end of
 * the current frame, when disableGO turns it off again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TemplatesActivity : Activity
{
	protected static TemplatesActivity _instance;
	Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

	public static TemplatesActivity getInstance()
	{
		if (_instance==null)
		{	
			_instance = new GameObject("TemplatesActivity").gameObject.AddComponent<TemplatesActivity>();
			ActivityManager.getInstance().register(_instance);
			moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		return _instance;
	}

	public override bool init()
	{
		if ((_state==State.OPENED) || (_state==State.OPENING)){return true;}
		setState = State.OPENED;
		return true;
	}
	
	public override bool finish()
	{
		if ((_state==State.CLOSED) || (_state==State.CLOSING)){return true;}
		setState = State.CLOSED;
		return true;
	}

	public GameObject getTemplateGObyName(string GO_name)
	{
		templates[GO_name].SetActive(true);
		StartCoroutine(disableGO(templates[GO_name]));
		return templates[GO_name];
	}

	IEnumerator disableGO(GameObject _GO)
	{
		yield return new WaitForEndOfFrame();
		_GO.SetActive(false);
	}
	
	void Awake()
	{
		Transform home = GameObject.Find("/Templates").transform;
		foreach(Transform t in home)
		{
			// Children are keyed by name, so two children with the same name make Add throw. An
			// unknown name in getTemplateGObyName throws at lookup.
			templates.Add(t.name, t.gameObject);
			t.gameObject.SetActive(false);
		}
	}
}
