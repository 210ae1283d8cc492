/*
 * Shows a flash object for fFlashTime seconds whenever level health takes damage. Plays the heart
 * particles when either level or endless health is gained.
 */
using UnityEngine;

public class FallerDieFlash : MonoBehaviour {

    public GameObject goFlash;
    public float fFlashTime;
    public ParticleSystem psHearts;


    private void Start() {
        Health.H.dOnDamage += Show;
        Health.H.dOnGainHealth += GainHealth;

        HealthEndless.HE.dOnGainHealth += GainHealth;
    }

    private void Show() {
        goFlash.SetActive(true);
        Invoke("Hide", fFlashTime);
    }

    private void Hide() {
        goFlash.SetActive(false);
    }

    private void GainHealth() {
        psHearts.Play(false);
    }
}
