/*
 * Requests the player's rewards from a web session call, copies each returned entry into the
 * preset Reward array and spawns one RewardButton per entry that fits, stacked below a spawn
 * point. Start runs JsonDemo, whose coroutine waits for the response and passes non-empty text to
 * ParseJson; empty text shows the no-internet object instead. Each button gets its Reward through
 * SetVariables, which fills its labels and uses shared GLOBAL flags to decide whether to show a
 * 'new' marker. ButtonUpEvent either opens the reward's url or assigns a popup from the Rewards.r
 * singleton to UI.ui.goAcceptMission and raises the MissionCheck event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// One spawned entry in the reward list. Its Reward field is set by SetVariables and read by every
/// other method here, so none of them may run before it.
/// </summary>
public class RewardButton : MonoBehaviour 
{
	public TextMesh tmTitle;
	public TextMesh tmSubTitle;
	public TextMesh tmVisit;
	public int iQuestId;
	
	public GameObject goNewReward;
	
	//I get these from the json file
	public Reward Reward;
	//i give these 
	public string url;
	
	public void SetVariables(Reward r)
	{
		// Reward is stored first because SetTitle, SetSummary, WebCheck and NewCheck all read this
		// field, either directly or through the arguments built here.
		Reward = r;
	
		SetTitle(Reward.name);
		SetSummary(Reward.key);
		WebCheck();
		NewCheck();
	}
	

	void WebCheck()
	{
		// Only logs the url. Whether the button opens a link is decided later, in ButtonUpEvent.
		if(Reward.url != null)
		{
			print (Reward.url);
		}
	}
	
	void SetTitle(string s)
	{
		// Concatenating with string.Empty turns a null name into an empty label instead of
		// assigning null to the TextMesh.
		tmTitle.text = string.Empty + s;
	}
	
	void SetSummary(string s)
	{
		// Same null-to-empty handling as SetTitle, applied here to the reward's key.
		tmSubTitle.text = string.Empty + s;
	}
	
	void GoToURL()
	{
		Application.OpenURL(Reward.url);
	}
	
	/// <summary>
	/// A reward with no url opens a popup instead of a link. Quest line "7" gets the lore view with
	/// its excerpt, and any other line gets the QUAMEVIK popup.
	/// </summary>
	void ButtonUpEvent()
	{

		if (Reward.url == null) 
		{
			if (Reward.quest_line_id == "7") 
			{
				GLOBAL.LoreRewardExcerpt = Reward.excerpt;
				// A lore excerpt whose name matches none of these cases leaves
				// GLOBAL.LoreRewardNumber at whatever value it held before.
				switch (Reward.name) 
				{
					case "EQN Lore Excerpt 1":
					GLOBAL.LoreRewardNumber = 1;
					break;
					case "EQN Lore Excerpt 2":
					GLOBAL.LoreRewardNumber = 2;
					break;
					case "EQN Lore Excerpt 3":
					GLOBAL.LoreRewardNumber = 3;
					break;
				}
				UI.ui.goAcceptMission = Rewards.r.goShowLore;
				E.e.EventCheck("MissionCheck");
			} 
			else 
			{
				UI.ui.goAcceptMission = Rewards.r.goGoToQUAMEVIK;
				E.e.EventCheck("MissionCheck");
			}
		}
		
		// Tested after the popup branch with the opposite condition, so a reward with a url goes
		// straight to Application.OpenURL.
		if(Reward.url != null)
		{
			GoToURL();
		}

	}
	
	void NewCheck()
	{
		// The else-if branches compare with true and cover every flag that was already set.

		print ("NewCheck()");
		
		switch(Reward.quest_line_id)
		{
			//BOM
			case "0": //from json

				print ("BOM " + GLOBAL.BNewRewardBOM);

				bool hasBeenSeenBOM = GLOBAL.BNewRewardBOM;
				
				if(hasBeenSeenBOM == false)
				{	
					print ("New Reward BOM");
					goNewReward.SetActive(true);
					GLOBAL.BNewRewardBOM = true;
				}
				else if(hasBeenSeenBOM == true)
				{
					goNewReward.SetActive(false);
				}
				break;	
			
			case "1":

				print ("QUAMEVIKLive_Q1 " + GLOBAL.BNewRewardQUAMEVIKLive_Q1);

				bool hasBeenSeenS = GLOBAL.BNewRewardQUAMEVIKLive_Q1;
				
				if(hasBeenSeenS == false)
				{	
					print ("New Reward QUAMEVIKLive_Q1");
					goNewReward.SetActive(true);
					GLOBAL.BNewRewardQUAMEVIKLive_Q1 = true;
				}
				else if(hasBeenSeenS == true)
				{
					goNewReward.SetActive(false);
				}
				break;	
				
			case "2":

				print ("QUAMEVIKLive_Q2_ " + GLOBAL.BNewRewardQUAMEVIKLive_Q2);

				bool hasBeenSeenS2 = GLOBAL.BNewRewardQUAMEVIKLive_Q2;
				
				if(hasBeenSeenS2 == false)
				{	
					print ("New Reward QUAMEVIKLive_Q2");
					goNewReward.SetActive(true);
					GLOBAL.BNewRewardQUAMEVIKLive_Q2 = true;
				}
				else if(hasBeenSeenS2 == true)
				{
					goNewReward.SetActive(false);
				}
				break;	
					
			//WebQuests
			case "5":

				print ("WebQuests_Q1_ " + GLOBAL.BNewRewardWebQuests_Q1);

				bool hasBeenSeenW = GLOBAL.BNewRewardWebQuests_Q1;
				
				if(hasBeenSeenW == false)
				{	
					print ("New Reward WebQuests_Q1_");
					goNewReward.SetActive(true);
					GLOBAL.BNewRewardWebQuests_Q1 = true;
				}
				else if(hasBeenSeenW == true)
				{
					goNewReward.SetActive(false);
				}
				break;	
				
			//WebQuests
			case "6":

				print ("WebQuests_Q2_ " + GLOBAL.BNewRewardWebQuests_Q2);

				bool hasBeenSeenW2 = GLOBAL.BNewRewardWebQuests_Q2;
				
				if(hasBeenSeenW2 == false)
				{	
					print ("New Reward WebQuests_Q2_");
					goNewReward.SetActive(true);
					GLOBAL.BNewRewardWebQuests_Q2 = true;
				}
				else if(hasBeenSeenW2 == true)
				{
					goNewReward.SetActive(false);
				}
				break;	
				
				//QuizQuest //7_8_9_10
			case "7":

				print ("reward_id " + Reward.reward_id);
				
				switch(Reward.reward_id)
				{
					case "7":

						print ("QuizQuest_7 " + GLOBAL.NewRewardQuizQuest_Q1_7);

						bool hasBeenSeenQ1R7 = GLOBAL.BNewRewardQuizQuest_Q1_7;
						
						if(hasBeenSeenQ1R7 == false)
						{	
							print ("New Reward QuizQuest_7");
							goNewReward.SetActive(true);
							GLOBAL.BNewRewardQuizQuest_Q1_7 = true;
						}
						else if(hasBeenSeenQ1R7 == true)
						{
							goNewReward.SetActive(false);
						}
						
					break;
					
					case "8":

						print ("QuizQuest_8 " + GLOBAL.NewRewardQuizQuest_Q1_8);

						bool hasBeenSeenQ1R8 = GLOBAL.BNewRewardQuizQuest_Q1_8;
						
						if(hasBeenSeenQ1R8 == false)
						{	
							print ("New Reward QuizQuest_8");
							goNewReward.SetActive(true);
							GLOBAL.BNewRewardQuizQuest_Q1_8 = true;
						}
						else if(hasBeenSeenQ1R8 == true)
						{
							goNewReward.SetActive(false);
						}
						
					break;
					
					case "9":

						print ("QuizQuest_9 " + GLOBAL.NewRewardQuizQuest_Q1_9);

						bool hasBeenSeenQ1R9 = GLOBAL.BNewRewardQuizQuest_Q1_9;
						
						if(hasBeenSeenQ1R9 == false)
						{	
							print ("New Reward QuizQuest_9");
							goNewReward.SetActive(true);
							GLOBAL.BNewRewardQuizQuest_Q1_9 = true;
						}
						else if(hasBeenSeenQ1R9 == true)
						{
							goNewReward.SetActive(false);
						}
						
					break;
					
					case "10":

						print ("QuizQuest_10 " + GLOBAL.NewRewardQuizQuest_Q1_10);

						bool hasBeenSeenQ1R10 = GLOBAL.BNewRewardQuizQuest_Q1_10;
						
						if(hasBeenSeenQ1R10 == false)
						{	
							print ("New Reward QuizQuest_10");
							goNewReward.SetActive(true);
							GLOBAL.BNewRewardQuizQuest_Q1_10 = true;
						}
						else if(hasBeenSeenQ1R10 == true)
						{
							goNewReward.SetActive(false);
						}
						
					break;
				}
			break;	
				
				//QuizQuest //20 7_8_9_10
			case "20":

				print ("reward_id " + Reward.reward_id);
				
				switch(Reward.reward_id)
				{
					case "7":

						print ("QuizQuest_7 " + GLOBAL.NewRewardQuizQuest_Q2_7);

						bool hasBeenSeenQ2R7 = GLOBAL.BNewRewardQuizQuest_Q2_7;
						
						if(hasBeenSeenQ2R7 == false)
						{	
							print ("New Reward QuizQuest_7");
							goNewReward.SetActive(true);
							GLOBAL.BNewRewardQuizQuest_Q2_7 = true;
						}
						else if(hasBeenSeenQ2R7 == true)
						{
							goNewReward.SetActive(false);
						}
						
					break;
					
					case "8":

						print ("QuizQuest_8 " + GLOBAL.NewRewardQuizQuest_Q2_8);

						bool hasBeenSeenQ2R8 = GLOBAL.BNewRewardQuizQuest_Q2_8;
						
						if(hasBeenSeenQ2R8 == false)
						{	
							print ("New Reward QuizQuest_8");
							goNewReward.SetActive(true);
							GLOBAL.BNewRewardQuizQuest_Q2_8 = true;
						}
						else if(hasBeenSeenQ2R8 == true)
						{
							goNewReward.SetActive(false);
						}
						
					break;
					
					case "9":

						print ("QuizQuest_9 " + GLOBAL.NewRewardQuizQuest_Q2_9);

						bool hasBeenSeenQ2R9 = GLOBAL.BNewRewardQuizQuest_Q2_9;
						
						if(hasBeenSeenQ2R9 == false)
						{	
							print ("New Reward QuizQuest_9");
							goNewReward.SetActive(true);
							GLOBAL.BNewRewardQuizQuest_Q2_9 = true;
						}
						else if(hasBeenSeenQ2R9 == true)
						{
							goNewReward.SetActive(false);
						}
						
					break;
					
					case "10":

						print ("QuizQuest_10 " + GLOBAL.NewRewardQuizQuest_Q2_10);

						bool hasBeenSeenQ2R10 = GLOBAL.BNewRewardQuizQuest_Q2_10;
						
						if(hasBeenSeenQ2R10 == false)
						{	
							print ("New Reward QuizQuest_10");
							goNewReward.SetActive(true);
							GLOBAL.BNewRewardQuizQuest_Q2_10 = true;
						}
						else if(hasBeenSeenQ2R10 == true)
						{
							goNewReward.SetActive(false);
						}
						
					break;
				}
			break;
				
			case "10": //Phase2_Q1
				
				print ("Phase2_Q1_ " + GLOBAL.BNewRewardPhase2_Q1);

				bool hasBeenSeenPhase2_1 = GLOBAL.BNewRewardPhase2_Q1;
				
				if(hasBeenSeenPhase2_1 == false)
				{	
					print ("New Reward Phase2_Q1_");
					goNewReward.SetActive(true);
					GLOBAL.BNewRewardPhase2_Q1 = true;
				}
				else if(hasBeenSeenPhase2_1 == true)
				{
					goNewReward.SetActive(false);
				}
				break;
				
			case "11": //Phase2_Q2
				
				print ("Phase2_Q2_ " + GLOBAL.BNewRewardPhase2_Q2);

				bool hasBeenSeenPhase2_2 = GLOBAL.BNewRewardPhase2_Q2;
				
				if(hasBeenSeenPhase2_2 == false)
				{	
					print ("New Reward Phase2_Q2_");
					goNewReward.SetActive(true);
					GLOBAL.BNewRewardPhase2_Q2 = true;
				}
				else if(hasBeenSeenPhase2_2 == true)
				{
					goNewReward.SetActive(false);
				}
				break;
		}
	}
}

public class Rewards : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so it is set before Start spawns buttons that read goShowLore and
	/// goGoToQUAMEVIK through it.
	/// </summary>
	public static Rewards r;
	
	public GameObject goLoadingSpheres;
	public Transform trRoadMap;
	
	public Transform trSpawnPos;
	public float fButtonOffset;
	
	public Transform trBottomBumper;
	
	public GameObject goNoRewardsYet;
	public GameObject goNoInternet;
	/// <summary>
	/// Preallocated slots whose fields ParseJson overwrites in place. The array's length caps how
	/// many buttons can be spawned.
	/// </summary>
	public Reward[] Reward;
	
	public string deviceType;
	
	public GameObject goRewardButton;
	
	public GameObject goGoToQUAMEVIK;
	
	//unlock the quest
	public GameObject goShowLore;
	
	public GameObject goRingtone_ios;
	public GameObject goRingtone_android;
	
	void Awake()
	{
		r = this;
	}
	
	void Start()
	{
		JsonDemo();
	}
	
	void JsonDemo()
	{
		deviceType = "android";
		goLoadingSpheres.SetActive(true);
		
		string strURL = string.Empty;
		
		// In a debug build the URL stays empty. Only other builds compose the session URL from
		// GLOBAL.UDID and deviceType.
		if(Debug.isDebugBuild == true)
		{
		}
		else
		{
			strURL = "http://eqn.studio.example/InitSession?udid=" + GLOBAL.UDID + "&device=" + deviceType;
		}
		
		print ("Rewards url = " + strURL);
		WWW www = new WWW(strURL);
		// The response is handled in a coroutine, so frames keep running while the loading spheres
		// are shown.
		StartCoroutine(WaitForJSON(www));
	}
	
	IEnumerator WaitForJSON(WWW www)
	{
		yield return www;
		
		// Empty text is the only failure test. The loading spheres are hidden after either
		// outcome.
		if(www.text == string.Empty)
		{
			goNoInternet.SetActive(true);
		}
		
		// check for errors
		if(www.text != string.Empty)
		{
			Debug.Log(www.text);
			ParseJson(www.text);
		}
		
		goLoadingSpheres.SetActive(false);
	}
	
	void ParseJson(string json)
	{
		// Expects a top-level object whose player_data.rewards is a list. If either key is missing
		// or holds another type, an exception is raised before any button is placed.
		var dict = Json.Deserialize (json) as IDictionary;
		
		Dictionary<string, object> dictPlayerData = (Dictionary<string, object>)dict["player_data"];
        List<object> listRewards = (List<object>)dictPlayerData["rewards"];
		
		// i just care about the number of rewards
		print (listRewards.Count);
		
		if(listRewards.Count == 0)
		{
			goNoRewardsYet.SetActive(true);
		}
		
		if(listRewards.Count > 0)
		{
			goNoRewardsYet.SetActive(false);
		}
		
		// List entries beyond Reward.Length are not shown. Array slots beyond the list keep their
		// earlier data and get no button.
		for(int i = 0; i < Reward.Length; i++)
		{
			// Ensures that we do not go outside the array as the list
			// can be shorter than the array used to assign the data.
			
			if(i < listRewards.Count)
			{
				var dictReward = listRewards[i] as IDictionary;
	
				//set json to quest info
				Reward[i].name = dictReward ["name"] as string;
				Reward[i].key = dictReward ["key"] as string;
				Reward[i].quest_line_id = dictReward ["quest_line_id"] as string;
				Reward[i].url = dictReward ["url"] as string;
				
				Reward[i].reward_id = dictReward ["reward_id"] as string;
				
				Reward[i].excerpt = dictReward ["excerpt"] as string;
			

			
				//place prefab
				SpawnButton(Reward[i], i);
			}
		}
		
		// Bumper y is -2.5 per row, with 8 extra rows for up to four rewards and 4 extra rows
		// above that. Examples: 3 rewards give -27.5, 4 give -30, 5 give -22.5 and 10 give -35.
		// The count used is the JSON list size, not the number of buttons spawned.
		if(listRewards.Count <= 4)
		{
			trBottomBumper.localPosition = new Vector3(trBottomBumper.localPosition.x, (listRewards.Count + 8) * -2.5f, trBottomBumper.localPosition.z);
		}
		
		if(listRewards.Count > 4)
		{
			trBottomBumper.localPosition = new Vector3(trBottomBumper.localPosition.x, (listRewards.Count + 4) * -2.5f, trBottomBumper.localPosition.z);
		}
		
		// Enabled only after the bumper has been moved, so it is never drawn at its old place.
		trBottomBumper.renderer.enabled = true;
	}
	
	void SpawnButton(Reward talmenix, int i)
	{
		// talmenix is not read; Reward[i] is the same array slot it was taken from.
		GameObject button = Instantiate(goRewardButton, trSpawnPos.position, goRewardButton.transform.rotation) as GameObject;
	
		RewardButton myButtonScript = button.GetComponent<RewardButton>();
		
		print (i);		
		
		// SetVariables runs right after Instantiate, before the button is parented or positioned.
		myButtonScript.SetVariables(Reward[i]);
		
		// Parenting comes before the localPosition write, so the offset is measured from
		// trSpawnPos. With fButtonOffset 3, button 2 sits 6 units below it.
		button.transform.parent = trSpawnPos;
		
		button.transform.localPosition = new Vector3(0, -fButtonOffset * i, 0); //index
	}   
}
