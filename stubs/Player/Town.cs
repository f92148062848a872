// Part of the host that plays Unity's part: the Cities_demo scene's world (all but /Canvas), as Unity's scene file holds it.
using UnityEngine;

public static partial class Town
{
	// AgentController and carController walk to taps on layer 8; triggers sit on Ignore Raycast (2), so walkers' and cars' rays pass them.
	const int ground_layer = 8, trigger_layer = 2;

	static GameObject N(string path) { return SceneKit.Node(path); }
	static GameObject At(string path, float x, float y, float z) { return SceneKit.Node(path, x, y, z); }
	static T A<T>(string path) where T : Component { return SceneKit.Add<T>(path); }

	static GameObject Local(string path, float x, float y, float z)
	{
		GameObject go = N(path);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A box standing on its object (bottom at the object's height).
	static BoxCollider Box(string path, float sx, float sy, float sz, bool trigger)
	{
		BoxCollider box = A<BoxCollider>(path);
		box.size = new Vector3(sx, sy, sz);
		box.center = new Vector3(0, sy / 2, 0);
		box.isTrigger = trigger;
		if (trigger)
			N(path).layer = trigger_layer;
		return box;
	}

	// A trigger zone at a world point, with the script that reacts to what enters it.
	static T Zone<T>(string path, float x, float z, float sx, float sz) where T : Component
	{
		At(path, x, 0, z);
		Box(path, sx, 2, sz, true);
		return A<T>(path);
	}

	public static void Build()
	{
		Core();
		Templates();
		Traffic();
		Scenario();
		Agents();
		PNJs();
		Vehicles();
		Race();
	}

	// /Main, the objects data, the cameras.
	static void Core()
	{
		A<Main>("/Main").promo_sprites = new[] { Resources.Load<Sprite>("promo/go-avatar"), Resources.Load<Sprite>("promo/deiland") };
		A<WebServices>("/Main");
		A<AdsManager>("/Main");
		A<CharacterObjectsManager>("/CityObjects");
		A<FireFocusController>("/Fire_focus");
		// the canvas plane (z 0) lies in front of the UI camera, where screen points meet it (the map finder's icons)
		At("/UICamera", 0, 0, -100);
		A<Camera>("/UICamera");

		// the camera rig looks at the ground point orig_null from TouchCameraMover's offset; the camera keeps its own local turn (0,347,5)
		Vector3 look = new Vector3(120, 0, 175), offset = new Vector3(-10, 24, 35), turn = new Vector3(0, 347, 5);
		GameObject rig = At("/Camera_null", look.x + offset.x, offset.y, look.z + offset.z);
		rig.transform.rotation = Quaternion.LookRotation(-offset) * Quaternion.Inverse(Quaternion.Euler(turn));
		At("/Camera_null/orig_null", look.x, 0, look.z);
		GameObject cam = N("/Camera_null/Main Camera");
		cam.tag = "MainCamera";
		cam.transform.localEulerAngles = turn;
		A<Camera>("/Camera_null/Main Camera").fieldOfView = 27;
		A<cameraShake>("/Camera_null/Main Camera");

		// map mode: high above the town, looking straight down
		At("/Map_view", 130, 300, 170).transform.eulerAngles = new Vector3(90, 180, 0);
		TouchCameraMover mover = A<TouchCameraMover>("/Camera_null");
		MouseHitTarget hit = A<MouseHitTarget>("/Camera_null");
		mover.mouseHit = hit;
		mover.hight_transform = N("/Map_view").transform;
		hit.touch_signal = N("/touch_signal");
		hit.touch_signal_particles = A<ParticleSystem>("/touch_signal/particles");
	}

	// Route1 (outer ring), Route2 (north ring) and Route3 (south-east ring) run one way each on shared streets;
	// they meet where TrafficController crosses them (1:13 = 2:8, 2:3 ~ 3:8). Race is the race track.
	static readonly string[] route_names = { "Route1", "Route2", "Route3", "Race" };
	static readonly float[][] routes =
	{
		new float[] { 170,100, 170,120, 170,140, 170,160, 170,180, 170,200, 170,220, 150,220, 130,220, 110,220, 90,220,
			90,200, 90,180, 90,160, 90,140, 90,120, 90,90, 110,90, 130,90, 150,90, 170,90 },
		new float[] { 140,160, 150,160, 160,160, 170,160, 170,190, 170,220, 130,220, 90,220, 90,160, 110,160, 125,160 },
		new float[] { 130,150, 130,130, 130,110, 130,90, 150,90, 170,90, 170,110, 170,130, 170,150, 150,150 },
		new float[] { 100,95, 120,95, 125,105, 125,135, 120,145, 100,145, 95,135, 95,105 },
	};
	// red-light blocks: x, z, size x, size z (1 and 2 stop north-south traffic, 3 and 4 east-west), high enough for cars' rays only
	static readonly float[,] lights = { { 170, 155, 3, 0.6f }, { 90, 165, 3, 0.6f }, { 165, 160, 0.6f, 3 }, { 95, 160, 0.6f, 3 } };
	// citizens' walk along the north block's pavements
	static readonly float[] walk = { 96,166, 113,166, 130,166, 147,166, 164,166, 164,185, 164,200, 164,214, 145,214, 125,214, 105,214 };

	static TrafficController traffic;

	static Vector3 RoutePoint(int route, int i)
	{
		float[] r = routes[route];
		i %= r.Length / 2;
		return new Vector3(r[2 * i], 0, r[2 * i + 1]);
	}

	static void Traffic()
	{
		traffic = A<TrafficController>("/traffic_waypoints");
		for (int r = 0; r < routes.Length; r++)
			for (int i = 0; i < routes[r].Length / 2; i++)
				At("/traffic_waypoints/" + route_names[r] + "/Point" + i, routes[r][2 * i], 0, routes[r][2 * i + 1]);

		GameObject[] light = new GameObject[5];
		for (int i = 0; i < light.Length; i++)
		{
			string p = "/Semaforos/traffic_light" + (i + 1);
			light[i] = N(p);
			if (i < lights.GetLength(0))
			{
				At(p, lights[i, 0], 0.9f, lights[i, 1]);
				Box(p, lights[i, 2], 1.2f, lights[i, 3], false);
			}
		}
		TrafficLightsController tl = A<TrafficLightsController>("/Semaforos");
		tl.traffic_light1 = light[0];
		tl.traffic_light2 = light[1];
		tl.traffic_light3 = light[2];
		tl.traffic_light4 = light[3];
		tl.traffic_light5 = light[4];

		A<citizienWaypointsController>("/waypoints");
		for (int i = 0; i < walk.Length / 2; i++)
			Zone<CitizienPointController>("/waypoints/Point" + i, walk[2 * i], walk[2 * i + 1], 2, 2);
	}
}
