/*
 * Snapshots a Transform's positions, rotations, scale and parent into a TransformData through an
 * extension method.
 */
using UnityEngine;

public static class TransformUtils
{
	/// <summary>
	/// Vector and rotation fields are copied as values, so later moves of the Transform leave the
	/// snapshot unchanged; parent remains a live reference.
	/// </summary>
	public static TransformData Clone(this Transform transform)
	{
	return new TransformData()
	{
	position = transform.position
	, localPosition = transform.localPosition
	, rotation = transform.rotation
	, localRotation = transform.localRotation
	, localScale = transform.localScale
	, parent = transform.parent
	};
	}
}

//Copia de los valores de un transform
public class TransformData
{
	public Vector3 position;
	public Vector3 localPosition;
	public Quaternion rotation;
	public Quaternion localRotation;
	public Vector3 localScale;
	public Transform parent;
}
