/*
 * Offers Mix, which blends two colors; MC points to the instance once Start has run.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MixColors : MonoBehaviour 
{
	public static MixColors MC = null;
	public Color color1;
	public Color color2;
	public Color MixedColor;

	public Color Orange;
	public Color Purple;
	public Color Green;
	public Color Magenta;
	public Color YellowGreen;
	public Renderer reColor1;
	public Renderer reColor2;
	public Renderer reMixedColor;
	
	// Use this for initialization
	void Start () 
	{
		MC = this;
	}
	
	public Color Mix(Color col1, Color col2)
	{
		Color MixCol = Color.clear;
		// Each channel is the absolute difference, so red (1,0,0) with yellow (1,1,0) gives
		// (0,1,0), and alpha is set to fully opaque.
		MixCol.r = Mathf.Abs(col1.r - col2.r);
		MixCol.g = Mathf.Abs(col1.g - col2.g);
		MixCol.b = Mathf.Abs(col1.b - col2.b);
		MixCol.a = 1f;

		return MixCol;
	}
}
