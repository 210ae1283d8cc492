/*
 * Instantiates the goSpawnObject prefab at this transform, at an offset from it, or at a given
 * world point, always with the prefab's own rotation rather than the spawner's. The text variants
 * also set the clone's TextMesh text. With bAttachToParent each clone becomes a child of this
 * object and then moves with it.
 */
using UnityEngine;

public class SpawnObject : MonoBehaviour
{
    public GameObject goSpawnObject;

    public bool bAttachToParent;

    public void Spawn()
    {
        GameObject go = Instantiate(goSpawnObject, transform.position, goSpawnObject.transform.rotation) as GameObject;

        if (bAttachToParent == true)
        {
            go.transform.parent = transform;
        }
    }
    
    public void Spawn(Vector3 v3Offset)
    {
        // The offset is in world space: a spawner at (2,0,0) with offset (0,1,0) places the clone
        // at (2,1,0).
        GameObject go = Instantiate(goSpawnObject, transform.position + v3Offset, goSpawnObject.transform.rotation) as GameObject;

        if (bAttachToParent == true)
        {
            go.transform.parent = transform;
        }
    }

    public void SpawnAtPosition(Vector3 v3Pos)
    {
        GameObject go = Instantiate(goSpawnObject, v3Pos, goSpawnObject.transform.rotation) as GameObject;

        if (bAttachToParent == true)
        {
            go.transform.parent = transform;
        }
    }

    public void SpawnText(string text)
    {
        GameObject go = Instantiate(goSpawnObject, transform.position, goSpawnObject.transform.rotation) as GameObject;

        // The prefab must carry a TextMesh, since GetComponent gives null otherwise and this line
        // would throw.
        go.GetComponent<TextMesh>().text = text;

        if (bAttachToParent == true)
        {
            go.transform.parent = transform;
        }
    }

    public void SpawnText(string text, Vector3 v3Offset)
    {
        GameObject go = Instantiate(goSpawnObject, transform.position + v3Offset, goSpawnObject.transform.rotation) as GameObject;

        go.GetComponent<TextMesh>().text = text;

        if (bAttachToParent == true)
        {
            go.transform.parent = transform;
        }
    }
}
