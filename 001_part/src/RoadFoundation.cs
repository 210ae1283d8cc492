/*
 * Lays quest and question buttons out along a path of marker transforms, spacing them evenly over
 * its total length. GetDistance, run in Start, fills per-segment and cumulative lengths that
 * PlaceOnPath uses to turn a fraction of the path into a point between two markers. Quest buttons
 * are spawned in Start only in the 2_QuestRoad scene. Question buttons come from the
 * JSON.J.dOnGotQuestions delegate, subscribed while this object is enabled, or from the public
 * SpawnClientQuestionButtons. Each clone is parented to the object named Background_long after it
 * is placed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadFoundation : MonoBehaviour 
{
	public static RoadFoundation RF;
	
	public int numOfMissions;
	public Transform[] trMarker;
	
	public float fTotalDistance;
	public float[] fDist;
	public float[] fDistFromStart;
	
	public GameObject goQuestButton;
	public GameObject goQuestionButton;
	
	IList<Quests> currentQuests = new List<Quests>();
	
	void Awake()
	{
		RF = this;
	}
	
	void OnEnable()
	{
		// JSON.J must already exist when this object is enabled or disabled. The handler is
		// removed on disable, so a disabled road receives no question callbacks.
		JSON.J.dOnGotQuestions += SpawnQuestionButtons;
	}
	
	void OnDisable()
	{
		JSON.J.dOnGotQuestions -= SpawnQuestionButtons;
	}
	
	// Use this for initialization
	void Start () 
	{
		GetDistance();
		
		switch(Application.loadedLevelName)
		{
			case "2_QuestRoad":
				SpawnQuestButtons();
			break;
		}
	}
	
	/// <summary>
	/// Markers at y 0, 10 and 25 give fDist {0, 10, 15} and fDistFromStart {0, 10, 25}, and set
	/// fTotalDistance to 25.
	/// </summary>
	void GetDistance()
	{
		// fDist and fDistFromStart need at least as many entries as trMarker. Their index 0 is
		// never written here, so fDistFromStart[0] keeps whatever value it already holds.
		fTotalDistance = 0;
		for(int i = 1; i < trMarker.Length; i++)
		{
			fDist[i] = Vector3.Distance(trMarker[i].position, trMarker[i-1].position);
			fDistFromStart[i] = fDistFromStart[i-1] + fDist[i];
			fTotalDistance += fDist[i];
		}
	}
	
	void SpawnQuestButtons()
	{
		print ("SpawnQuestButtons()");
		
		int numQuests = JSON.J.CurrentQuestLine.iQuestCount;
		
		// The step reduces to 1/numQuests. With 4 quests percent is 0.25 and buttons sit at 0,
		// 0.25, 0.5 and 0.75 of the path. Spacing comes from iQuestCount, while the number of
		// buttons comes from iQuestNumbers.Count.
		float fButtonOffset = fTotalDistance/numQuests;
		float percent = fButtonOffset/fTotalDistance;
		Transform parent = GameObject.Find("Background_long").transform;
		
		for(int i = 0; i< JSON.J.CurrentQuestLine.iQuestNumbers.Count; i++)
		{
			Quests q = JSON.J.GetQuest(JSON.J.CurrentQuestLine.iQuestNumbers[i]);
			
			GameObject clone = Instantiate (goQuestButton, this.transform.position, goQuestButton.transform.rotation) as GameObject;
			
			clone.GetComponent<QuestButton>().myQuest = q;
			
			PlaceOnPath(clone, percent * i);
			
			clone.transform.parent = parent;
		}
	}
	
	void SpawnQuestionButtons()
	{
		print ("SpawnQuestionButtons()");
		
		//all quests have 10 questions, always!
		int numQuestions = 10;
		
		// Ten questions give percent 0.1, so buttons land from 0 to 0.9 of the path.
		// JSON.J.Question needs at least ten entries.
		float fButtonOffset = fTotalDistance/numQuestions;
		float percent = fButtonOffset/fTotalDistance;
		
		Transform parent = GameObject.Find("Background_long").transform;
		
		for(int i = 0; i < numQuestions; i++)
		{
			Question q = JSON.J.Question[i];
			
			GameObject clone = Instantiate (goQuestionButton, this.transform.position, goQuestionButton.transform.rotation) as GameObject;

			clone.GetComponent<QuestionButton>().myQuestion = q;
			
			clone.GetComponent<QuestionButton>().myQuestion.question_number = i;
			
			PlaceOnPath(clone, percent * i);
			
			clone.transform.parent = parent;
		}
	}
	

	public void SpawnClientQuestionButtons()
	{
		print ("SpawnClientQuestionButtons()");
		
		// Distances are recomputed first, so markers moved since Start are measured again.
		GetDistance();
		
		//all quests have 10 questions, always!
		int numQuestions = 10;
		
		float fButtonOffset = fTotalDistance/numQuestions;
		float percent = fButtonOffset/fTotalDistance;
		
		Transform parent = GameObject.Find("Background_long").transform;
		
		for(int i = 0; i < numQuestions; i++)
		{
			Question q = JSON.J.Question[i];
			
			GameObject clone = Instantiate (goQuestionButton, this.transform.position, goQuestionButton.transform.rotation) as GameObject;

			clone.GetComponent<QuestionButtonClient>().myQuestion = q;
			
			clone.GetComponent<QuestionButtonClient>().myQuestion.question_number = i;
			
			PlaceOnPath(clone, percent * i);
			
			clone.transform.parent = parent;
		}
	}
	
	/// <summary>
	/// Using the markers at 0, 10 and 25: percent 0.5 gives 12.5, and start ends at 1 (12.5 &gt; 10
	/// but not &gt; 25). The remainder 2.5 over fDist[2] = 15 gives 0.167 of the way from marker 1
	/// to marker 2. The comparison is strict, so exactly 10 stays at the end of segment 0. At least
	/// two markers are needed because start + 1 is read.
	/// </summary>
	void PlaceOnPath(GameObject clone, float percent)
	{
		float distancePlacement;
		
		float totalPathDistance = percent * fTotalDistance;
		
		//all mission markers will be placed in this order
		int start = 0;
		for(int j = 1; j < trMarker.Length; j++)
		{
			if(totalPathDistance > fDistFromStart[j])
			{
				start = j;
			}
		}
		
		//now I have the distance from the start
		distancePlacement = totalPathDistance - fDistFromStart[start];

		float percentAgain = distancePlacement / fDist[start + 1];
		
		clone.transform.position = Vector3.Lerp (trMarker[start].position, trMarker[start+1].position, percentAgain);

	}
}
