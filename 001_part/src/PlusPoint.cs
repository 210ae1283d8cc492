/*
 * On each next-word event, a point waits 0.15 s times iIndex, then adds to the counted word
 * length, updates the score and destroys itself.
 */
using UnityEngine;

public class PlusPoint : MonoBehaviour {
	public GameObject	goShatter;
	public int	iIndex;
	public bool bDead;

	void OnEnable(){
		E.OnNextWordEvent += DieAnimate;
	}
	void OnDisable(){
		E.OnNextWordEvent -= DieAnimate;
	}

	void DieAnimate(){
		Invoke("Die",0.15f * iIndex);
	}

	void Die(){
		// bDead stops a second call from counting the same point twice.
		if(!bDead){
			bDead = true;
			print("PlusPoint Die()");
			print("iCountedWordLength = "+WORDGAME.WG.iCountedWordLength);
			WORDGAME.WG.iCountedWordLength++;
			WORDGAME.WG.ShowAddUpScore();
			WORDGAME.WG.CheckCountedWord();
			Destroy(gameObject);
		}
	}
}
