/*
 * On Start, deactivates the image targets from index 1 upward, then activates the one indexed by
 * GLOBAL.IQuestNumber.
 */
using UnityEngine;
using Vuforia;

public class ImageSelection : MonoBehaviour 
{
	public TargetFound TargetFound;
	public GameObject[] goImageTarget;
	
	void Start () 
	{
		CheckInfo();
	}
	
	void CheckInfo()
	{
		int t_image_number;
		
		t_image_number = GLOBAL.IQuestNumber;
		
		print("ImageTarget ON = " + t_image_number);
		
		for(int i = 1; i < goImageTarget.Length; i++)
		{
			if(goImageTarget[i] != null)
			{
				goImageTarget[i].SetActive(false);
			}
		}
		
		// Some quest numbers reuse another target. For example, 53 activates index 12, and 22 and
		// 55 both activate index 1.
		if(t_image_number == 22) t_image_number = 1;
		
		if(t_image_number == 53) t_image_number = 12;
		
		if(t_image_number == 54) t_image_number = 5;
		
		if(t_image_number == 55) t_image_number = 1;
		
		goImageTarget[t_image_number].SetActive(true);
	}
}
