/*
 * Saves the parent and local transform at Start, so restoreInitValues can reattach the object and
 * put back its original position, rotation and scale.
 */
using UnityEngine;

public class ChargeController : MonoBehaviour {
	private TransformData orig_transform;
	private Transform transform_parent;

	void Start () {
		transform_parent = transform.parent;
		orig_transform = TransformUtils.Clone (transform);
	}

	public void restoreInitValues(){
		transform.parent = transform_parent;
		transform.localPosition = orig_transform.localPosition;
		transform.localRotation = orig_transform.localRotation;
		transform.localScale = orig_transform.localScale;
	}
}
