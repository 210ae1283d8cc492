/*
 * Applies the inspector-chosen sorting layer and order to this object's renderer at start; the
 * enum member's name must match a sorting layer name.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour
{
    public sortinglayertype SortingLayerName;
    public int iSortingOrder;
    void Start ()
    {
        renderer.sortingLayerName = SortingLayerName.ToString();
        renderer.sortingOrder = iSortingOrder;
    }
}
