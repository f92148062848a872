using UnityEngine;

public class hookController : MonoBehaviour {
	public Animation hook_animation;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Replays the animation whenever it stops, so it keeps looping.
		if (!hook_animation.isPlaying) {
			hook_animation.Play();
		}
	}
}
