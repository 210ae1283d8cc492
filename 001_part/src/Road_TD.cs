/*
 * Builds the road from the children of trRoadMarkers. Each child's name is parsed as its integer
 * index, which places it in trMarker and the line renderer and hides its renderer. Start then
 * stores each gap between consecutive markers in fDist, running sums in fDistFromStart, and the
 * whole length in fTotalDistance.
 */
using UnityEngine;

public class Road_TD : MonoBehaviour {
	
	public static Road_TD RTD;
	
	public Transform	trRoadMarkers;
	public Transform[]	trMarker;
	public float 		fTotalDistance;
	public float[]		fDist;
	public float[]		fDistFromStart;
	
	public LineRenderer lr;
	
	void Awake()
	{
		RTD = this;
	}
	
	void Start () 
	{
		GetMarkers();
		GetDistance();
	}
	
	void GetMarkers()
	{
		trMarker = new Transform[trRoadMarkers.childCount];
		fDist = new float[trRoadMarkers.childCount];
		fDistFromStart = new float[trRoadMarkers.childCount];
		
		lr.SetVertexCount(trRoadMarkers.childCount);
		
		int i = 0;
		foreach(Transform tr in trRoadMarkers)
		{
			// A name that is not a number or lies outside 0 to childCount-1 throws here.
			i = System.Convert.ToInt32(tr.name);
			trMarker[i] = tr;
			trMarker[i].renderer.enabled = false;
			lr.SetPosition(i, tr.transform.position);
		}
	}
	
	void GetDistance()
	{
		for(int i = 1; i < trMarker.Length; i++)
		{
			fDist[i] = Vector3.Distance(trMarker[i].position, trMarker[(i-1)].position);
			fDistFromStart[i] = fDistFromStart[(i-1)] + fDist[i];
			fTotalDistance += fDist[i];
		}
	}
	
	/// <summary>
	/// Returns the length from marker 0 to marker index-1; index 3 sums fDist[1] and fDist[2].
	/// </summary>
	public float GetDistance(int index)
	{
		float fDistance = 0;
		
		for(int i = 1; i < index; i++)
		{
			fDist[i] = Vector3.Distance(trMarker[i].position, trMarker[(i-1)].position);
			fDistFromStart[i] = fDistFromStart[(i-1)] + fDist[i];
			fDistance += fDist[i];
		}
		
		return fDistance;
	}
	
}
