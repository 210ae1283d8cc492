/*
 * Loads the hint picture for the ingredient chosen for scanning and lets a slider fade its tint
 * between two colours.
 */
using UnityEngine;

public class ImageOverlay : MonoBehaviour
{
	public Slider slider;
	public Color myBlack;
	public Color myWhite;

	void Awake ()
	{
		slider.dSliderValueChanged += SetTransparency;
	}

	void OnEnable ()
	{
		print ("Show this image = " + GLOBAL.SIngredientToScan);
		string sImageName = GLOBAL.SIngredientToScan.Replace (" ", "_");
		// For example, "Iron Ore" with hint index 2 becomes "Iron_Ore_2", loaded from the
		// Resources path "Crafting/Iron_Ore_2".
		sImageName += "_" + GLOBAL.IHintImageIndex;
		print ("name = " + sImageName);
		renderer.material.mainTexture = Resources.Load ("Crafting/" + sImageName) as Texture;
	}

	void SetTransparency (float value)
	{
		print ("SetTransparency() = " + value);
		// A value of 0 gives myBlack, 1 gives myWhite, and 0.5 the midpoint.
		this.renderer.material.color = Color.Lerp (myBlack, myWhite, value);
	}
}
