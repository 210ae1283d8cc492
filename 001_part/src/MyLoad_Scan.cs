/*
 * Loads and activates the image tracking data set named by the current quest line, then attaches
 * MyTrackableEventHandler_Scan to every trackable in that set, so detections report to
 * ScanResults_Scan.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyLoad_Scan : MonoBehaviour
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
		dataName = GLOBAL.CurrentQuestLine.scan_data_set;
		
		print ("dataset = " + dataName);

        // A missing or failed data set is only logged; the tracker still tries to activate the
        // data set and attach handlers.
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
            // Trackables outside this data set are skipped and get no handler.
            if (dataSet.Contains(tb.Trackable))
            {
				print ("name = " + tb.TrackableName);
                GameObject go = tb.gameObject;
                go.AddComponent<MyTrackableEventHandler_Scan> ();
            }
        }
    }
}
