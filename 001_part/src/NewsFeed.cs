/*
 * Fetches a list of news items over HTTP, keeps those whose subtypes match the enabled filter
 * flags, and spawns one button per match down the road map. Taps on the four filter buttons switch
 * between a one-filter view (SmallBox) and an all-filters view (BigBox), and each switch starts a
 * new fetch through JsonDemo. JsonDemo clears the existing buttons before requesting, and
 * WaitForJSON hands the reply to ParseJson, which fills myNews and then spawns the buttons. NF
 * holds whichever instance ran Awake last.
 */
using UnityEngine;
using System.Collections;

public class NewsFeed : MonoBehaviour {

	public static NewsFeed NF;

	public Button3D EQ_Button;
	public Button3D EQ2_Button;
	public Button3D EQN_Button;
	public Button3D EQL_Button;

	public GameObject goNewsButton;
	public GameObject[] goButtons;
	/// <summary>
	/// Next free slot in goButtons and the step count for spawn placement; reset to 0 whenever the
	/// list is cleared.
	/// </summary>
	public int iButtonIndex;
	/// <summary>
	/// Number of parsed items that passed SpawnCheck in the latest parse.
	/// </summary>
	public int iButtonLength;

	public Transform[] trPos;
	public float fSpawnOffset;

	public Transform trRoadMap;
	public Transform trSpawnPos;
	public Transform trBottomBumper;

	public GameObject goNoInternet;

	public GameObject goBoxOutline_small;
	public GameObject goBoxOutline_all;

	public bool bEQ;
	public bool bEQ2;
	public bool bEQN;
	public bool bEQL;

	public bool bAll;

	public News[] myNews;

	WWW wwwNews;

	void Awake(){
		NF = this;
		EQ_Button.dButtonUp += new Button3D.DButtonUp (EQ);
		EQ2_Button.dButtonUp += new Button3D.DButtonUp (EQ2);
		EQN_Button.dButtonUp += new Button3D.DButtonUp (EQN);
		EQL_Button.dButtonUp += new Button3D.DButtonUp (EQL);
	}

	/// <summary>
	/// Narrows the filter to one subtype: only the flag named by s stays true. The outline takes
	/// the tapped button's x, with fixed y and z.
	/// </summary>
	void SmallBox(Vector3 v3, string s){
		print ("SmallBox " + s);
		bAll = false;
		goBoxOutline_small.SetActive(true);
		goBoxOutline_small.transform.localPosition = new Vector3 (v3.x, -0.5050745f, -5);
		goBoxOutline_all.SetActive(false);

		bEQ = false;
		bEQ2 = false;
		bEQN = false;
		bEQL = false;

		if (s == "eq"){
			bEQ = true;
		}
		if (s == "eq2"){
			bEQ2 = true;
		}
		if (s == "eqn"){
			bEQN = true;
		}
		if (s == "eql"){
			bEQL = true;
		}
	
		JsonDemo ();
	}

	/// <summary>
	/// Turns on every subtype flag, so SpawnCheck accepts all four subtypes on the next fetch.
	/// </summary>
	void BigBox(){
		print ("BigBox");
		bAll = true;
		goBoxOutline_all.SetActive(true);
		goBoxOutline_small.SetActive(false);

		bEQ = true;
		bEQ2 = true;
		bEQN = true;
		bEQL = true;
		JsonDemo ();
	}
	
	/// <summary>
	/// Tapping a filter that is off selects it alone; tapping the only selected filter widens to
	/// all; tapping it while all are shown narrows back to it. For example, with bEQ true and bAll
	/// false, a tap calls BigBox.
	/// </summary>
	void EQ(){
		if (bEQ == false){
			SmallBox (EQ_Button.gameObject.transform.localPosition, "eq");
		} else if (bEQ == true){
			if (bAll == false){
				BigBox ();
			} else if (bAll == true){
				SmallBox (EQ_Button.gameObject.transform.localPosition, "eq");
			}
		}
	}

	void EQ2(){
		if (bEQ2 == false){
			SmallBox (EQ2_Button.gameObject.transform.localPosition, "eq2");
		} else if (bEQ2 == true){
			if (bAll == false){
				BigBox ();
			} else if (bAll == true){
				SmallBox (EQ2_Button.gameObject.transform.localPosition, "eq2");
			}
		}
	}

	void EQN(){
		if (bEQN == false){
			SmallBox (EQN_Button.gameObject.transform.localPosition, "eqn");
		} else if (bEQN == true){
			if (bAll == false){
				BigBox ();
			} else if (bAll == true){
				SmallBox (EQN_Button.gameObject.transform.localPosition, "eqn");
			}
		}
	}

	void EQL(){
		if (bEQL == false){
			SmallBox (EQL_Button.gameObject.transform.localPosition, "eql");
		} else if (bEQL == true){
			if (bAll == false){
				BigBox ();
			} else if (bAll == true){
				SmallBox (EQL_Button.gameObject.transform.localPosition, "eql");
			}
		}
	}

	/// <summary>
	/// If the inspector leaves every flag false, this first fetch spawns no buttons, because
	/// SpawnCheck rejects every item.
	/// </summary>
	void Start () {
		JsonDemo();

	}

	/// <summary>
	/// Destroys the spawned buttons and resets the road map before a new list replaces them. Later
	/// spawns overwrite goButtons from slot 0.
	/// </summary>
	void RemoveCurrentNews(){
		RoadMapControls.rmc.StartPosition ();
		for (int i=0;i<goButtons.Length;i++){
			if (goButtons[i] != null){
				goButtons[i].GetComponent<NewsButton>().Die();
			}
		}
		iButtonIndex = 0;
		iButtonLength = 0;
	}

	void JsonDemo(){
		RemoveCurrentNews ();

		string sUrl = "http://api.newsportal.example/query?type=global_newscast&subtypeAnyOf=eqn,eql,eq,eq2&queryType=getList&limit=30&newestFirst=true";
		// Stored in wwwNews so WaitForJSON can tell whether its reply is still the latest request.
		wwwNews = new WWW (sUrl);
		StartCoroutine (WaitForJSON (wwwNews));
	}

	/// <summary>
	/// An empty response is treated as no connection; nothing is parsed and the old list stays
	/// cleared. A later reply with news hides the no-internet banner again.
	/// </summary>
	IEnumerator WaitForJSON(WWW www){
		yield return www;
		// The reply to a fetch that a later filter tap replaced is dropped, so only the newest spawns buttons.
		if (www != wwwNews) yield break;
		if (www.text == string.Empty){
			goNoInternet.SetActive(true);
		}
		if (www.text != string.Empty){
			goNoInternet.SetActive(false);
			Debug.Log(www.text);
			ParseJson(www.text);
		}
	}

	/// <summary>
	/// Makes two passes: the first copies up to min(myNews.Length, list count) items into myNews
	/// and counts matches, and the second spawns the buttons. For example, 30 slots, 12 items and 5
	/// matches give iButtonLength 5 and buttons at indices 0 to 4.
	/// </summary>
	void ParseJson(string json){

		//Decode the JSON string into a Dictionary
		var dict = (IDictionary)MiniJSON.Json.Deserialize(json);

		var itemList = (IList)dict["list"];

		for(int i=0; i<myNews.Length;i++){
			if(i < itemList.Count){
				IDictionary item = (IDictionary)itemList[i];
				myNews[i].name = item["name"] as string;
				myNews[i].type = item["type"] as string;
				myNews[i].subtypeString = item["subtypeString"] as string;
				myNews[i].subtypeArray = item["subtypeArray"] as string;
				IList lSubtypes = (IList)item["subtypeArray"];
				for(int j=0; j<lSubtypes.Count;j++){

				}
				myNews[i].start_date = item["start_date"] as string;
				myNews[i].locale = item["locale"] as string;
				myNews[i].pageName = item["pageName"] as string;
				myNews[i].title = item["title"] as string;
				myNews[i].summary = item["summary"] as string;
				myNews[i].body = item["body"] as string;
				myNews[i].thumbnail = item["thumbnail"] as string;
				if(SpawnCheck(myNews[i].subtypeString)){
					iButtonLength ++;
				}
			}
		}

		for(int i=0; i<myNews.Length;i++){
			if(i < itemList.Count){
				if (SpawnCheck(myNews[i].subtypeString)) {
					SpawnButton (i);
				}
			}
		}
	}

	/// <summary>
	/// Returns true if any comma-separated entry exactly equals the name of an enabled flag, so
	/// "eq" never matches "eq2". Entries are compared untrimmed, so " eqn" with a leading space
	/// does not count as "eqn".
	/// </summary>
	public bool SpawnCheck(string subtypestring){
		bool bMatch = false;
		string[] sSubtypes = subtypestring.Split (new char[]{ ',' });
		foreach (string s in sSubtypes){
			if (s.Trim () != string.Empty){
				print (s);
			}
		}
		if (bEQ == true){
			foreach(string s in sSubtypes){
				if (s == "eq"){
					bMatch = true;
				}
			}
		}
		if (bEQ2 == true){
			foreach(string s in sSubtypes){
				if (s == "eq2"){
					bMatch = true;
				}
			}
		}
		if (bEQN == true){
			foreach(string s in sSubtypes){
				if (s == "eqn"){
					bMatch = true;
				}
			}
		}
		if (bEQL == true){
			foreach(string s in sSubtypes){
				if (s == "eql"){
					bMatch = true;
				}
			}
		}
		return bMatch;
	}

	void SpawnButton(int i){
		// Each button sits fSpawnOffset times its index below trSpawnPos. With an offset of 3, the
		// third button (index 2) lands 6 units lower.
		GameObject newGameObject = Instantiate(goNewsButton, trSpawnPos.position - new Vector3(0,fSpawnOffset * iButtonIndex,0) , goNewsButton.transform.rotation) as GameObject;
		newGameObject.transform.parent = trRoadMap;
		NewsButton nb = newGameObject.GetComponent<NewsButton>();
		goButtons [iButtonIndex] = newGameObject;
		
		nb.SetVariables (myNews [i]);
		iButtonIndex ++;
		// Keeps the scroll limit 15 units below the newest button.
		trBottomBumper.position = newGameObject.transform.position - new Vector3 (0, 15, 0);
	}

}
