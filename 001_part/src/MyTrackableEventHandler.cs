/*
 * Receives tracking status changes for the trackable on the same object, reports each detection by
 * name to ScanResults.SR and shows or hides the object's child renderers and colliders. Start
 * registers the handler only when a TrackableBehaviour is present.
 */
using UnityEngine;

public class MyTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;

	void Start ()
	{
		this.mTrackableBehaviour = this.GetComponent<TrackableBehaviour> ();
		if (this.mTrackableBehaviour)
		{
			
			this.mTrackableBehaviour.RegisterTrackableEventHandler (this);
		}
	}

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Detected, tracked and extended tracked count as found; both remaining branches call
        // OnTrackingLost, so every other status hides the content.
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
        // Passing true also collects components on inactive children, so they are toggled too.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

		// Success is called on every transition into a found status, so a target that is lost and
		// found again reports again.
		ScanResults.SR.Success (mTrackableBehaviour.TrackableName);
		
        // Enable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = true;

        // Enable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = true;

        Debug.Log("My Trackable " + mTrackableBehaviour.TrackableName + " found");
    }

    /// <summary>
    /// Lost tracking only disables rendering and collisions; it does not undo the earlier Success
    /// report.
    /// </summary>
    private void OnTrackingLost()
    {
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
