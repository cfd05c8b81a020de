/*
 * Plain float structs mirror Color, Vector3 and Quaternion so save data can be serialized, and
 * implicit conversions let code assign engine values to them and back without casts.
 */
using System;
using UnityEngine;

/// <summary>
/// Engine values in a form that saves can serialize.
/// </summary>
[Serializable]
public struct SerializableColor
{
	public float r, g, b, a;

	public static implicit operator Color(SerializableColor c)
	{
		return new Color(c.r, c.g, c.b, c.a);
	}

	public static implicit operator SerializableColor(Color c)
	{
		return new SerializableColor { r = c.r, g = c.g, b = c.b, a = c.a };
	}
}

[Serializable]
public struct SerializableVector3
{
	public float x, y, z;

	public static implicit operator Vector3(SerializableVector3 v)
	{
		return new Vector3(v.x, v.y, v.z);
	}

	public static implicit operator SerializableVector3(Vector3 v)
	{
		return new SerializableVector3 { x = v.x, y = v.y, z = v.z };
	}

	public static implicit operator Vector2(SerializableVector3 v)
	{
		return new Vector2(v.x, v.y);
	}

	/// <summary>
	/// A Vector2 comes in with z 0, and reading back as Vector2 drops z, so (1, 2, 5) turns into
	/// (1, 2).
	/// </summary>
	public static implicit operator SerializableVector3(Vector2 v)
	{
		return new SerializableVector3 { x = v.x, y = v.y };
	}
}

[Serializable]
public struct SerializableQuaternion
{
	public float x, y, z, w;

	public Quaternion ToQuaternion()
	{
		return new Quaternion(x, y, z, w);
	}

	public static implicit operator Quaternion(SerializableQuaternion q)
	{
		return q.ToQuaternion();
	}

	/// <summary>
	/// Components are copied as stored, with no normalizing, in both directions.
	/// </summary>
	public static implicit operator SerializableQuaternion(Quaternion q)
	{
		return new SerializableQuaternion { x = q.x, y = q.y, z = q.z, w = q.w };
	}
}
