/*
 * Plays named clips on the legacy Animation component by cross-fading and switches a footstep
 * AudioSource. Most public methods set b_blocked so that Update will not override the clip. Update
 * clears b_blocked once nothing is playing, and while unblocked it picks Walk, Run or idle from
 * the linked agent. b_taking_object swaps the idle clip.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	public 	Animation 		anim;

	public 	AgentController agentController;  //en las cats no habrá controlador, pondré el del coche y lo usaré para comprobar si está parado o no

	public 	bool 			b_blocked = false; //no deja interrumpir la animación actual hasta que ha acabado
	public 	bool 			b_taking_object = false;

	private string 			idle_name = "Idle";
	private AudioSource		step_audio_source;

	void Start () 
	{
		anim = GetComponent<Animation>();
		AnimationState step  = anim["Walk"];
		// Walk plays at 1.3× speed.
		step.speed = 1.3f;
		step_audio_source = GetComponent<AudioSource>();
	}
	

	public void SelectedAnim(bool watch_to_camera=true)
	{
		anim.CrossFade("JumpB");

		if (watch_to_camera) 
		{
			// Only the parent's yaw turns toward the camera; x and z are restored.
			Vector3 rotationIni = transform.parent.transform.eulerAngles; //rotación original
			
			transform.parent.transform.LookAt (Camera.main.transform);
			
			transform.parent.transform.eulerAngles = new Vector3
				( rotationIni.x , 
				 transform.parent.transform.eulerAngles.y, 
				 rotationIni.z );
		}

		b_blocked = true;
	}

	public void giveAnim()
	{
		anim.CrossFade("Damage");
		b_blocked = true;
	}

	/// <summary>
	/// Unlike the others, this leaves b_blocked unchanged.
	/// </summary>
	public void IdleAnim()
	{
		anim.CrossFade(idle_name);
		step_audio_source.enabled = false;
	}

	public void JumpAnim()
	{
		anim.CrossFade("JumpB");
		b_blocked = true;
	}

	public void RunAnim()
	{
		anim.CrossFade("Run");
		b_blocked = true;
		step_audio_source.enabled = true;
	}

	public void WalkAnim()
	{
		anim.CrossFade("Walk");
		b_blocked = true;
	}


	void Update () 
	{
		if (b_taking_object) 
		{
			idle_name = "Idle_short";
		} 
		else 
		{
			idle_name = "Idle";
		}

		if (!b_blocked) 
		{
			if (agentController != null && agentController.agent_route.b_agent_is_running) 
			{
				//caminar o correr según velocidad
				if (agentController.current_speed < 0.01f) 
				{
					anim.CrossFade("Walk");
				 } else 
				{
					anim.CrossFade("Run");
					step_audio_source.enabled = true;
				}
			} 
			else 
			{
				anim.CrossFade(idle_name);

				step_audio_source.enabled = false;
			}
		}

		if (!anim.isPlaying) 
		{
			b_blocked = false;
		}
	}
}
