using UnityEngine;

public class ChainText : MonoBehaviour {

	bool bDead;
	void OnEnable ()
	{
		// The handler is never removed, so bDead stops a second Destroy on the same object.
		E.OnDestroyBlocksEvent+=DestroyBlockEvent;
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
