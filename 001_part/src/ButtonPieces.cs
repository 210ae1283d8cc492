/*
 * Shows txTexture[1] while the linked Button3D is held, and txTexture[0] on release or when the
 * press slides off.
 */
using UnityEngine;

public class ButtonPieces : MonoBehaviour {
	
	public Button3D button;
	public Texture[] txTexture;

	void Start ()
	{
		button.dButtonDown+=ButtonDown;	
		button.dButtonUp+=ButtonUp;
		button.dButtonOff+=ButtonUp;
	}

	void ButtonDown()
	{
		renderer.material.mainTexture = txTexture[1];
	}

	void ButtonUp()
	{
		renderer.material.mainTexture = txTexture[0];
	}
}
