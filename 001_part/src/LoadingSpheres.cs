using UnityEngine;

public class LoadingSpheres : MonoBehaviour {

    public GameObject[] spheres;
    public float fMoveTime;
    public int index;

    /// <summary>
    /// InvokeRepeating is started again on every enable and cancelled on disable. The first call
    /// runs at once and then repeats every fMoveTime seconds.
    /// </summary>
    void OnEnable()
    {
        InvokeRepeating("SphereMove", 0, fMoveTime);
    }

    void OnDisable()
    {
        CancelInvoke("SphereMove");
    }

    /// <summary>
    /// Shows only the sphere at index, then moves index on and wraps it to 0 after the last sphere.
    /// </summary>
    void SphereMove()
    {
        for(int i = 0; i < spheres.Length; i++)
        {
            spheres[i].SetActive(false);
        }

        spheres[index].SetActive(true);

        index ++;
        if(index == spheres.Length)
            index = 0;

        if(index < 0)
            index = spheres.Length;
    }
}
