/*
 * Moves to the next page by firing the NextPage event.
 */
using UnityEngine;

public class Cover : MonoBehaviour {

	public void NextState ()
	{
		E.e.EventCheck("NextPage");
	}
}
