/*
 * Works like MyTrackableEventHandler but sends each detection to ScanResults_Scan.SRS; it is
 * attached by MyLoad_Scan to trackables in the quest's data set. It hides child renderers and
 * colliders whenever the target leaves the found statuses.
 */
using UnityEngine;

public class MyTrackableEventHandler_Scan : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;

	void Start ()
	{
		this.mTrackableBehaviour = this.GetComponent<TrackableBehaviour> ();
		// Without a TrackableBehaviour on this object the handler never registers, so it receives
		// no status changes.
		if (this.mTrackableBehaviour)
		{
			
			this.mTrackableBehaviour.RegisterTrackableEventHandler (this);
		}
	}

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Detected, tracked and extended tracked show the content; all other statuses, including
        // NO_POSE after tracking, hide it.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
			OnTrackingFound();
        }
        else if (previousStatus == TrackableBehaviour.Status.TRACKED &&
                 newStatus == TrackableBehaviour.Status.NO_POSE)
        {
            OnTrackingLost();
        }
        else
        {
            OnTrackingLost();
        }
    }

    private void OnTrackingFound()
    {
        // Including inactive children means content disabled in the scene is still switched on
        // when found.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

		// Reports the trackable name on each found transition, so repeated detections report
		// repeatedly.
		ScanResults_Scan.SRS.Success (mTrackableBehaviour.TrackableName);
		
        // Enable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = true;

        // Enable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = true;

        Debug.Log("My Trackable " + mTrackableBehaviour.TrackableName + " found");
    }

    private void OnTrackingLost()
    {
        // The same child set is gathered here so that found and lost toggle exactly the same
        // components.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
		
        // Disable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = false;

        // Disable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = false;

        Debug.Log("My Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
}
