/*
 * Extension methods that copy two of a Vector3's components, in the order the method name gives,
 * into a Vector2.
 */
using UnityEngine;

/// <summary>
/// Two-component swizzles of a Vector3.
/// </summary>
public static class Vector3Swizzles {
	public static Vector2 xy (this Vector3 v) { return new Vector2(v.x, v.y); }
	public static Vector2 xz (this Vector3 v) { return new Vector2(v.x, v.z); }
	public static Vector2 zx (this Vector3 v) { return new Vector2(v.z, v.x); }
	public static Vector2 zy (this Vector3 v) { return new Vector2(v.z, v.y); }
}
