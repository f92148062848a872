/*
 * Describes a vehicle: its stored enabled value and improvement level, speed and fuel on a 0–100
 * scale, price, icon and scene object under /Vehicles. When b_improve is set, speed and fuel are
 * pushed to the object's trafficRoute and carController. Buying shows the vehicle with particles,
 * a camera aim and a scale tween, and triggers name-specific unlocks. Improving raises both stats
 * by 20.
 */
using UnityEngine;
using System.Collections;

public class VehicleData
{
	public string 			name = string.Empty;
	public int				speed = -1;
	public int				fuel = -1;
	/// <summary>
	/// 1 means bought and shown. The constructor hides the object for 0 (set by unlockVehicle) and
	/// 2 (set by lockVehicle).
	/// </summary>
	public int 				enabled;
	public int				price = -1;
	public int				improve_level;
	public Sprite			sprite;
	public GameObject		vehicle_GO_reference;
	public bool				b_improve;

	public VehicleData(string _name, int _speed, int _fuel, int _price, bool _b_improve=false)
	{
		name = _name;
		b_improve = _b_improve;
		improve_level = int.Parse(AppPlayerPrefs.getValue(name + "_improve_level", AppPlayerPrefs.PARAM_TYPE.INT));
		enabled = int.Parse(AppPlayerPrefs.getValue(name + "_enabled", AppPlayerPrefs.PARAM_TYPE.INT));
		vehicle_GO_reference = GameObject.Find("/Vehicles/" + name);

		// This must run after improve_level and vehicle_GO_reference are set, because it uses
		// both.
		setFuelSpeedValues(_speed, _fuel);

		//hide vehicle if needed
		if ((enabled == 0)||(enabled == 2))
			vehicle_GO_reference.SetActive(false);

		price = _price;
		sprite = Resources.Load<Sprite>("improvements/vehicles/" + name);
	}//VehicleData

	private void setFuelSpeedValues(int _speed, int _fuel)
	{
		// For example, base speed 40 at level 2 gives 80, and base 90 at level 1 clamps to 100.
		speed = Mathf.Clamp( _speed + (improve_level * 20), 0, 100);
		fuel = Mathf.Clamp( _fuel + (improve_level * 20), 0, 100);
		if (b_improve)
		{
			// Speed 80 maps to 0.25*80/100+0.2 = 0.4. Fuel 60 maps to 6000.
			vehicle_GO_reference.GetComponent<trafficRoute>().max_speed = (0.25f * speed) / 100 + 0.2f;
			vehicle_GO_reference.GetComponent<carController>().Max_fuel_value = (int)((10000.0f * fuel)/100);
		}
	}//setFuelSpeedValues

	public void buyVehicle()
	{
		enabled = 1;
		AppPlayerPrefs.recordValue(name + "_enabled", enabled.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
		
		//show vehicle
		vehicle_GO_reference.SetActive(true);
		
		//generate new particles where we have buy the vehicle
		GameObject new_particles = GameObject.Instantiate(TemplatesActivity.getInstance().getTemplateGObyName("Particles_building_appear")) as GameObject;
		// The particles are parented to the vehicle and zeroed to sit on it, then reparented to
		// the vehicle's parent so they keep that world spot without following the vehicle.
		new_particles.transform.parent = vehicle_GO_reference.transform;
		new_particles.transform.localPosition = new Vector3(0, 0, 0);
		new_particles.transform.parent =  vehicle_GO_reference.transform.parent.transform;
	
		//show effect in vehicle: tween the vehicle mesh
		UrbanActivity.getInstance().TouchCamera.AimCameraTo(vehicle_GO_reference.transform.position);
		Hashtable ht = new Hashtable();
		ht.Add("ease", LeanTweenType.easeOutBack);
		ht.Add("loopType", LeanTweenType.once);
		ht.Add("delay", 0.1f);
		// The mesh is shrunk to 0.85 and then tweened back to 1 over 0.6 s after a 0.1 s delay,
		// with an overshooting ease.
		vehicle_GO_reference.transform.FindChild("vehicle_mesh").localScale = new Vector3(0.85f, 0.85f, 0.85f);
		LeanTween.scale(vehicle_GO_reference.transform.FindChild("vehicle_mesh").gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.6f, ht);

		if (name == "Firetruck")
		{
			UrbanActivity.getInstance().getCharacter("Fireman").enableCharacter();
			UrbanActivity.getInstance().getCharacter("Firewoman").enableCharacter();
		}
		
		if (name == "Bus")
			UrbanActivity.getInstance().showBusStop();

		if ((name == "Bus") || (name == "Taxi")|| (name == "Rubbish truck"))
			EventsActivity.getInstance().Main_GUI.increaseStat("cleanning", 100, 0.0f);
	}//buyVehicle

	public void lockVehicle()
	{
		// A value of 2 keeps the vehicle hidden on the next load. It does not deactivate the
		// object now.
		enabled = 2;
		AppPlayerPrefs.recordValue(name + "_enabled", enabled.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
	}//lockVehicle

	public void unlockVehicle()
	{
		enabled = 0;
		AppPlayerPrefs.recordValue(name + "_enabled", enabled.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
	}//unlockVehicle

	public void improveVehicle()
	{
		UrbanActivity.getInstance().TouchCamera.AimCameraTo(vehicle_GO_reference.transform.position);
		improve_level++;
		AppPlayerPrefs.recordValue(name + "_improve_level", improve_level.ToString(), AppPlayerPrefs.PARAM_TYPE.INT);
	
		// This adds 20 to the current clamped values, so once a stat reaches 100 further levels
		// change nothing here. The constructor recomputes from the base value plus level*20.
		speed = Mathf.Clamp( speed + 20, 0, 100);
		fuel = Mathf.Clamp( fuel + 20, 0, 100);
		if (b_improve)
		{
			vehicle_GO_reference.GetComponent<trafficRoute>().max_speed = (0.25f * speed) / 100 + 0.2f;
			vehicle_GO_reference.GetComponent<carController>().Max_fuel_value = (int)((10000.0f * fuel)/100);
		}
	}//improveVehicle
}//VehicleData
