using UnityEngine;

public class ChainText : MonoBehaviour {

	bool bDead;
	void OnEnable ()
	{
		// The handler is removed again in OnDisable; bDead stops a second Destroy on the same
		// object before the destroy takes effect.
		E.OnDestroyBlocksEvent+=DestroyBlockEvent;
	}

	void OnDisable ()
	{
		E.OnDestroyBlocksEvent-=DestroyBlockEvent;
	}

	void DestroyBlockEvent ()
	{
		
		
		if(!bDead)
		{
			bDead = true;
			Destroy(gameObject);
		}
	}
}
