// Stand-in for the Vuforia AR library: the camera and tracker are a device, so the host part registers data sets with
// their targets and "shows" a target to the camera (ShowToCamera), which raises the status change as the tracker would.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class Trackable
	{
		public string DataSetName { get; internal set; }
	}

	// An image target in the scene: the host sets sDataSet and sTrackableName as the scene file does.
	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { DETECTED = 1, TRACKED = 2, EXTENDED_TRACKED = 3, NO_POSE = 0 }

		public string sDataSet;
		public string sTrackableName;
		Status stCurrent = Status.NO_POSE;
		List<ITrackableEventHandler> lHandlers = new List<ITrackableEventHandler>();

		public Trackable Trackable { get { return new Trackable { DataSetName = sDataSet }; } }
		public string TrackableName { get { return sTrackableName; } }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { if (!lHandlers.Contains(handler)) lHandlers.Add(handler); }

		// The user points the camera at this target (true) or away from it (false).
		public void ShowToCamera(bool bInView)
		{
			Status previous = stCurrent;
			stCurrent = bInView ? Status.TRACKED : Status.NO_POSE;
			foreach (ITrackableEventHandler h in lHandlers.ToArray()) h.OnTrackableStateChanged(previous, stCurrent);
		}
	}

	public class DataSet
	{
		static HashSet<string> hsKnown = new HashSet<string>();
		internal string sName;

		// The host part's data set files: names that DataSet.Load can find.
		public static void Register(string name) { hsKnown.Add(name); }
		public static void ResetAll() { hsKnown.Clear(); }

		public static bool Exists(string name) { return name != null && hsKnown.Contains(name); }
		public bool Load(string name)
		{
			if (!Exists(name)) return false;
			sName = name;
			return true;
		}
		public bool Contains(Trackable trackable) { return trackable != null && sName != null && trackable.DataSetName == sName; }
	}

	public abstract class Tracker { }

	public class ImageTracker : Tracker
	{
		public DataSet CreateDataSet() { return new DataSet(); }
		public bool ActivateDataSet(DataSet dataSet) { if (dataSet == null || dataSet.sName == null) return false; return true; }
	}

	public class StateManager
	{
		public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
		{
			return (TrackableBehaviour[])System.Array.ConvertAll(Object.FindObjectsOfType(typeof(TrackableBehaviour)), o => (TrackableBehaviour)o);
		}
	}

	public class TrackerManager
	{
		static TrackerManager tmInstance = new TrackerManager();
		ImageTracker itTracker = new ImageTracker();
		StateManager smState = new StateManager();
		public static TrackerManager Instance { get { return tmInstance; } }
		public T GetTracker<T>() where T : Tracker { return itTracker as T; }
		public StateManager GetStateManager() { return smState; }
		public static void ResetAll() { tmInstance = new TrackerManager(); }
	}
}
