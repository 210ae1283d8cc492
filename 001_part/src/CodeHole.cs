using UnityEngine;

public class CodeHole : MonoBehaviour {

	//This is to script to handle the black codehole code. The little black peg represented in the UI
	
	public GemType GT;
	public Renderer reTexture;							//To change the tetxure of the Code Hole
	public Renderer reQuestionMark;						//Something in future buzz over math add on
	
	//Turns on the question mark. Something in future buzz over math add on stuff.
	public void QuestionMark (bool onoff)
	{
		//Checks the onoff value. True turns it on.
		if(onoff)
		{
		//Sets it to guess color
		ColorSwitch("Guess");	
		}
	}
	
	//This function makes the gem look colored based on what is revealed after your guess.
	public void ColorSwitch (string color)
	{
		//Cases that dictate color and the associated texture.
		// The strings must match these case labels exactly.
		switch(color)
		{
		case "Red":
			GT = GemType.Red;
			reTexture.material.mainTexture = Resources.Load("Gem_Red") as Texture;
			break;
		case "Green":
			GT = GemType.Green;
			reTexture.material.mainTexture = Resources.Load("Gem_Green") as Texture;
			break;
		case "Blue":
			GT = GemType.Blue;
			reTexture.material.mainTexture = Resources.Load("Gem_Blue") as Texture;
			break;
		case "Orange":
			GT = GemType.Orange;
			reTexture.material.mainTexture = Resources.Load("Gem_Orange") as Texture;
			break;
		case "Pink":
			GT = GemType.Pink;
			reTexture.material.mainTexture = Resources.Load("Gem_Pink") as Texture;
			break;
		case "Purple":
			GT = GemType.Purple;
			reTexture.material.mainTexture = Resources.Load("Gem_Purple") as Texture;
			break;
		// White and Guess both count as no gem and differ only in texture.
		case "White":
			GT = GemType.None;
			reTexture.material.mainTexture = Resources.Load("Gem_White") as Texture;
			break;
		case "Guess":
			GT = GemType.None;
			reTexture.material.mainTexture = Resources.Load("Gem_Guess") as Texture;
			break;
		}
	}
}
