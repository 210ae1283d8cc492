/*
 * Loads and activates the image tracking data set for the current scan, then attaches
 * MyTrackableEventHandler to every trackable in that set. The data set name depends on
 * GLOBAL.SScanType: an ingredient scan uses the ingredient's name and a recipe scan uses
 * "Recipes".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyLoad : MonoBehaviour
{
	public bool bLoaded;
	public string dataName;

	// Use this for initialization
	void Start ()
	{
		Invoke ("loadData", 0);
	}

    private void loadData()
	{
		print ("Scan type = " + GLOBAL.SScanType);
		
		switch (GLOBAL.SScanType)
		{
		// Any other scan type leaves dataName at its inspector value.
		case "Ingredient":
			print ("load this data set = " + GLOBAL.SIngredientToScan);
			dataName = GLOBAL.SIngredientToScan;
			break;
		case "Recipe":
			dataName = "Recipes";
			break;
		}

        // A missing or failed data set is only logged; loading, activation and attaching still run
        // afterwards.
        if (!DataSet.Exists(dataName))
        {
            Debug.LogError("Data set " + dataName + " does not exist.");
        }

        ImageTracker imageTracker = TrackerManager.Instance.GetTracker<ImageTracker>();
        DataSet dataSet = imageTracker.CreateDataSet();
        if (!dataSet.Load(dataName))
        {
            Debug.LogError("Failed to load data set " + dataName + ".");
        }

        // Activate the data set.
        imageTracker.ActivateDataSet(dataSet);

        AttachContentToTrackables(dataSet);
    }

    /// <summary>
    /// Attach to the trackables of the dataset the script that will define their behaviour.
    /// </summary>
    private void AttachContentToTrackables(DataSet dataSet)
    {
        IEnumerable<TrackableBehaviour> trackables = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours();
        foreach (TrackableBehaviour tb in trackables)
        {
            // Only trackables belonging to this data set get the handler, so trackables from other
            // sets stay unhandled.
            if (dataSet.Contains(tb.Trackable))
            {
				print ("name = " + tb.TrackableName);
                GameObject go = tb.gameObject;
                go.AddComponent<MyTrackableEventHandler> ();
            }
        }
    }
}
