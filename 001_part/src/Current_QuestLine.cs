/*
 * Maps the active quest-line key in GLOBAL.SQuestLine to its mission count, reading most counts
 * from fields on GLOBAL.
 */
using UnityEngine;
using Vuforia;

public class Current_QuestLine : MonoBehaviour
{
    public static int NumberOfMissions()
	{
		switch(GLOBAL.SQuestLine)
		{
			case "QUAMEVIKLive_Q1_":
			{
				return GLOBAL.QUAMEVIKLive_Q1_NumOfMissions;
			}
			case "QUAMEVIKLive_Q2_":
			{
				return GLOBAL.QUAMEVIKLive_Q2_NumOfMissions;
			}	
			case "WebQuests_Q1_":
			{
				return GLOBAL.WebQuests_Q1_NumOfMissions;
			}
			case "WebQuests_Q2_":
			{
				return GLOBAL.WebQuests_Q2_NumOfMissions;
			}	
			case "Phase2_Q1_":
			{
				return GLOBAL.Phase2_Q1_NumOfMissions;	
			}
			case "Phase2_Q2_":
			{
				return GLOBAL.Phase2_Q2_NumOfMissions;	
			}
			case "QuizQuest_Q1_":
			{
				// Both quiz lines return a fixed count of 10 and, as a side effect, overwrite
				// GLOBAL.IQuestNumber with 66.
				GLOBAL.IQuestNumber = 66;
				return 10;	
			}
			case "QuizQuest_Q2_":
			{
				GLOBAL.IQuestNumber = 66;
				return 10;	
			}
			
			default:
			{
				// An unrecognized key logs a message and yields 0 missions.
				print ("QUESTLINE DOES NOT MATCH");	
				return 0;
			}
		}
	}
	
}
