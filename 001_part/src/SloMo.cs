/*
 * Global slow-motion switch reached through SM. StartSlomo shows the effects, sets bSloMo (which
 * Time_FROGGER reads to halve its countdown) and notifies listeners, and EndSlomo undoes all
 * three.
 */
using UnityEngine;

public class SloMo : MonoBehaviour 
{
    public static SloMo SM;
    public delegate void DOnSloMo();
    public DOnSloMo dOnSloMo;
    public DOnSloMo dOffSloMo;

    public bool bSloMo;

    public GameObject goPowerUpParticles;
    public GameObject goScreenOverlay;

    void Awake()
    {
        SM = this;
    }

	// Use this for initialization
	public void StartSlomo() 
    {
        bSloMo = true;

        goPowerUpParticles.SetActive(true);
        goScreenOverlay.SetActive(true);
        
        if (dOnSloMo != null)
        {
            dOnSloMo.Invoke();
        }

        // Each call schedules its own EndSlomo three seconds later in scaled game time.
        Invoke("EndSlomo", 3f);
	}

    public void EndSlomo()
    {
        bSloMo = false;

        goPowerUpParticles.SetActive(false);
        goScreenOverlay.SetActive(false);
        
        if (dOffSloMo != null)
        {
            dOffSloMo.Invoke();
        }
    }
}
