using UnityEngine;

public class DieAfterBirth : MonoBehaviour
{
    public float fDieTime;

    // Timer for object to destroy itself
    void Start ()
    {
        // Destroys this object fDieTime seconds after Start. A value of 0 destroys it on the next
        // check of pending invokes.
        Invoke("Die", fDieTime);
    }

    //Destroy self
    void Die()
    {
        Destroy(gameObject);
    }
}
