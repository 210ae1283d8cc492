/*
 * Each frame, sets the material's cutoff from the mouse's horizontal screen position.
 */
using UnityEngine;

public class LifeBar : MonoBehaviour {
	
	public void Update () {
		var mousePos = Input.mousePosition;
		
		// InverseLerp clamps to 0..1, so x=480 on a 960-pixel-wide screen gives 0.5.
		renderer.material.SetFloat("_Cutoff", Mathf.InverseLerp(0, Screen.width, mousePos.x));
	}
}
