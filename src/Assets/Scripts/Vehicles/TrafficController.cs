using UnityEngine;
using System.Collections.Generic;

public class TrafficController : MonoBehaviour {
		// llista de punts per on passa la ruta
		public List<UnityEngine.Vector3> wayPoints_route1 = new List<UnityEngine.Vector3>();
		public List<UnityEngine.Vector3> wayPoints_route2 = new List<UnityEngine.Vector3>();
		public List<UnityEngine.Vector3> wayPoints_route3 = new List<UnityEngine.Vector3>();
		public List<UnityEngine.Vector3> wayPoints_race = new List<UnityEngine.Vector3>();
		// llista de punts de creuament entre rutes
		public List<UnityEngine.Vector4> crossPoints = new List<UnityEngine.Vector4>();

		// Inici del Manager, obtenim matriu de punts en orde de recorregut
		void Awake () {
				// inicialitzem route 1 comuna (transit normal)
				int k = 0;
				// Points are read as Point0, Point1... up to the first missing index, so a gap in
				// numbering drops every later point.
				while (GameObject.Find("traffic_waypoints/Route1/Point"+k)) {
						wayPoints_route1.Add(GameObject.Find("traffic_waypoints/Route1/Point"+k).transform.position);
						k++;
				}
				// inicialitzem route 2 comuna (transit normal)
				k = 0;
				while (GameObject.Find("traffic_waypoints/Route2/Point"+k)) {
						wayPoints_route2.Add(GameObject.Find("traffic_waypoints/Route2/Point"+k).transform.position);
						k++;
				}
				// inicialitzem route 3 comuna (transit normal)
				k = 0;
				while (GameObject.Find("traffic_waypoints/Route3/Point"+k)) {
						wayPoints_route3.Add(GameObject.Find("traffic_waypoints/Route3/Point"+k).transform.position);
						k++;
				}
				// inicialitzem route 4 (velocitat)
				k = 0;
				while (GameObject.Find("traffic_waypoints/Race/Point"+k)) {
						wayPoints_race.Add(GameObject.Find("traffic_waypoints/Race/Point"+k).transform.position);
						k++;
				}

				// definim els punts de creueament per a la route 1
				crossPoints.Add(new Vector4(1,13,2,8));
				// definim els punts de creueament per a la route 2
				crossPoints.Add(new Vector4(2,8,1,13));
				// definim els punts de creueament amb la route 3
				crossPoints.Add(new Vector4(3,8,2,4));
				// Lookups take the first match, so route 2 step 8 always maps to (1,13), never to
				// this entry.
				crossPoints.Add(new Vector4(2,8,3,1));
				crossPoints.Add(new Vector4(2,3,3,0));


		}

		// retorna l'index del punt de la ruta més proper a la posició
		public int getWayPointNearest (Vector3 my_position, int my_route) {
				List<UnityEngine.Vector3> wayPoints = new List<UnityEngine.Vector3>();
				wayPoints = getWayPoints(my_route);
				// Points 1000 units or more away are never chosen; with none nearer, or an empty
				// route, 0 is returned.
				float nearDistance = 1000;
				int point_nearest=0;
				for (int i = 0; i < wayPoints.Count; i++) {
						if (Vector3.Distance(my_position, wayPoints[i]) < nearDistance) {
								nearDistance = Vector3.Distance(my_position, wayPoints[i]);
								point_nearest = i;
						}
				}
				return point_nearest;
		}

		// determina aleatoriament si en aquest pas de la ruta s'ha de creuar cap a l'altra ruta
		public bool shouldCross(int route, int step) {
				for (int i = 0; i < crossPoints.Count; ++i) {
						if(crossPoints[i].x == route) {
								if (crossPoints[i].y == step) {
										// The int Range excludes 3, so this gives 1 or 2: a 50%
										// chance to cross.
										if (UnityEngine.Random.Range(1,3) == 1)
												return true;
										else 
												return false;
								}
						}
				}
				return false;
		}

		// en cas de que hagi de canviar de route per algun dels interseccionals retorna la correspondencia
		public Vector2 getChangeRoute(int route, int step) {
				for (int i = 0; i < crossPoints.Count; ++i) {
						if(crossPoints[i].x == route) {
								if (crossPoints[i].y == step) {
										return new Vector2(crossPoints[i].z,crossPoints[i].w);
								}
						}
				}
				// With no cross point the route and step come back unchanged.
				return new Vector2(route,step);
		}

		// retorna la matriu de punts de cada ruta
		public List<Vector3> getWayPoints(int route) {
				if (route == 1)
						return wayPoints_route1;
				if (route == 2)
						return wayPoints_route2;
				if (route == 3)
						return wayPoints_route3;
				// Any route other than 1 to 3 gets the race route.
				return wayPoints_race;
		}
}
