/*
 * Spawns the explosion template at a transform's position. One variant also destroys the object;
 * the other plays a sound and leaves the object in place.
 */
using UnityEngine;

public static class destroyGO {

	public static void destroyGOexplosion(Transform object_transform)
	{
		// The effect is placed at the object's world position with no parent, so destroying the
		// object does not take the effect with it.
		GameObject go_instantiate = (GameObject) Object.Instantiate( TemplatesActivity.getInstance().getTemplateGObyName("explosion") );
		// ini pos
		go_instantiate.transform.parent = null;
		go_instantiate.transform.position = object_transform.position;

		// destruct 
		Object.Destroy(object_transform.gameObject); 
	}

	/// <summary>
	/// Plays the rubbish sound and spawns the effect, but neither disables nor destroys the object
	/// itself.
	/// </summary>
	public static void disableGOexplosion(Transform object_transform)
	{
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.rubbish_bag, 0.0f, false, 1.0f);

		GameObject go_instantiate = (GameObject) Object.Instantiate( TemplatesActivity.getInstance().getTemplateGObyName("explosion") );
		// ini pos
		go_instantiate.transform.parent = null;
		go_instantiate.transform.position = object_transform.position;
	}

}
