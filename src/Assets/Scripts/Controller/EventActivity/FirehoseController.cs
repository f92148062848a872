/*
 * Turns the hose toward its target a little each frame instead of snapping to it.
 */
using UnityEngine;

public class FirehoseController : MonoBehaviour {
	public Transform firehose_angle;
	public Transform target;


	void Update(){
		updateRotation();
	}

	/// <summary>
	/// LookAt gives the full target rotation, then Slerp keeps only about smoothDeltaTime×3 of the
	/// turn from the previous rotation, e.g. around 5% per frame at 60 fps.
	/// </summary>
	public void updateRotation(){
		Quaternion prev_frame = firehose_angle.rotation;
		firehose_angle.LookAt(target);
		firehose_angle.transform.rotation = Quaternion.Slerp(prev_frame, firehose_angle.transform.rotation, Time.smoothDeltaTime * 3f);
	   
	}
}
