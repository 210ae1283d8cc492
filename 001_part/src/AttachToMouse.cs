using UnityEngine;

/// <summary>
/// The pointer in the world: setPosition snaps it to the press point, and it follows the pointer while the
/// button is held, at its own depth. Trampolines spawn on it and stretch toward it.
/// </summary>
public class AttachToMouse : MonoBehaviour {
	public static AttachToMouse ATM;

	void Awake ()
	{
		ATM = this;
	}

	void Update ()
	{
		if(Input.GetMouseButton(0))
		{
			setPosition();
		}
	}

	public void setPosition()
	{
		Vector3 v3Mouse = Input.mousePosition;
		v3Mouse.z = transform.position.z - Camera.main.transform.position.z;
		transform.position = Camera.main.ScreenToWorldPoint(v3Mouse);
	}
}
