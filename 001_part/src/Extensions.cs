/*
 * Extension methods that change one component of a Transform's position or scale, plus one that
 * shuffles a string's characters.
 */
using UnityEngine;

/// <summary>
/// Set one axis of a position or scale: axis "x"/"y"/"z" or 0/1/2.
/// </summary>
public static class TransformExtensions {

	/// <summary>
	/// Vector3 is a struct, so v3 is a copy that callers write back; an axis outside 0 to 2 throws
	/// IndexOutOfRangeException.
	/// </summary>
	static Vector3 WithAxis (Vector3 v3, int axis, float value) {
		v3[axis] = value;
		return v3;
	}

	static int Axis (string axis) {
		// Anything but "x" or "y" maps to z, including upper-case "X" or "Y".
		return axis == "x" ? 0 : axis == "y" ? 1 : 2;
	}

	public static void SetLocalPosition (this Transform tr, int axis, float value) {
		tr.localPosition = WithAxis(tr.localPosition, axis, value);
	}

	public static void SetLocalPosition (this Transform tr, string axis, float value) {
		tr.SetLocalPosition(Axis(axis), value);
	}

	public static void SetPosition (this Transform tr, string axis, float value) {
		tr.position = WithAxis(tr.position, Axis(axis), value);
	}

	public static void SetLocalScale (this Transform tr, int axis, float value) {
		tr.localScale = WithAxis(tr.localScale, axis, value);
	}
}

public static class StringExtensions {

	/// <summary>
	/// The same letters in a random order.
	/// </summary>
	public static string Shuffle (this string s) {
		char[] letters = s.ToCharArray();
		// Fisher-Yates: the integer Random.Range excludes its upper bound, so j runs from 0 to i
		// and each order is equally likely.
		for (int i = letters.Length - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			char c = letters[i];
			letters[i] = letters[j];
			letters[j] = c;
		}
		return new string(letters);
	}
}
