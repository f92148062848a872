/*
 * Points a GUI arrow toward a target and shows the ground distance to it. useCompass sets the
 * target and shows the arrow, and Update then turns the arrow each frame until hideCompass runs,
 * the target is destroyed, or, when asked, orig_null comes within arrival_distance of it. locked
 * freezes the arrow without hiding it, and init hides it when the activity opens.
 */
using UnityEngine;

public class CompassActivity : Activity
{
	protected static CompassActivity _instance;

	public GameObject compass_GO;
	public Transform orig_null;
	public bool enable;
	public bool locked;
	MainGUI Main_GUI;
	GameObject target;
	bool b_hide_on_arrival;
	float arrival_distance = 5f;

	public static CompassActivity getInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject("CompassActivity").gameObject.AddComponent<CompassActivity>();
			ActivityManager.getInstance().register(_instance);
			Activity.moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		return _instance;
	}

	public override bool init()
	{
		if (_state == State.OPENED || _state == State.OPENING)
			return true;
		setState = State.OPENED;
		hideCompass();
		return true;
	}

	public override bool finish()
	{
		if (_state == State.CLOSED || _state == State.CLOSING)
			return true;
		setState = State.CLOSED;
		return true;
	}

	void Awake()
	{
		Main_GUI = GameObject.Find("/Canvas/MainGUI").GetComponent<MainGUI>();
		compass_GO = Main_GUI.arrow.gameObject;
		orig_null = GameObject.Find("/Camera_null/orig_null").transform;
	}

	//Apunta al objetivo; hide_on_arrival: se oculta al llegar cerca de él
	public void useCompass(GameObject _target, bool hide_on_arrival)
	{
		target = _target;
		b_hide_on_arrival = hide_on_arrival;
		enable = true;
		compass_GO.SetActive(true);
	}

	public void hideCompass()
	{
		enable = false;
		compass_GO.SetActive(false);
	}

	void Update()
	{
		if (!enable || locked)
			return;
		if (target == null)
		{
			hideCompass();
			return;
		}
		//Dirección en el suelo, relativa a hacia dónde mira la cámara
		Vector3 direction = target.transform.position - orig_null.position;
		// Height is dropped so the angle and the metres shown are horizontal; the camera's y is
		// ignored because Atan2 below reads only x and z.
		direction.y = 0;
		Vector3 cam_forward = Camera.main.transform.forward;
		// Difference of two headings measured from +z toward +x: a target along +x (90) with the
		// camera facing +z (0) gives 90, so the arrow is set to -90 about z.
		float angle = (Mathf.Atan2(direction.x, direction.z) - Mathf.Atan2(cam_forward.x, cam_forward.z)) * Mathf.Rad2Deg;
		Main_GUI.arrow.localEulerAngles = new Vector3(0, 0, -angle);
		Main_GUI.distance.transform.localEulerAngles = new Vector3(0, 0, angle); //el texto sigue derecho
		// The cast truncates, so 7.9 shows as 7m.
		Main_GUI.distance.text = (int)direction.magnitude + "m";
		if (b_hide_on_arrival && direction.magnitude < arrival_distance)
			hideCompass();
	}
}
