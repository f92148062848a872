/*
 * Starts the parent's Animation and the grandparent's BoxCollider disabled, then enables them only
 * while this skinned mesh is visible to a camera.
 */
using UnityEngine;

public class AgentMeshController : MonoBehaviour
{
	SkinnedMeshRenderer _renderer;
	Collider collider;
	Animation anim;

	void Awake()
	{
		_renderer = GetComponent<SkinnedMeshRenderer>();
		anim = transform.parent.GetComponent<Animation>();
		collider = transform.parent.transform.parent.GetComponent<BoxCollider>();
		anim.enabled = false;
		collider.enabled = false;
	}

	void OnBecameVisible()
	{
		anim.enabled = true;
		collider.enabled = true;
	}

	void OnBecameInvisible()
	{
		anim.enabled = false;
		collider.enabled = false;
	}
}
