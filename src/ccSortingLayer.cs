/*
 * Applies the inspector's sorting layer ID and order to this object's renderer on Start, also in
 * edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ccSortingLayer : MonoBehaviour
{
	public int SortingLayerID, OrderInLayer;

	public void Start()
	{
		if(renderer != null)
		{
			renderer.sortingLayerID = SortingLayerID;
			renderer.sortingOrder = OrderInLayer;
		}
		else
		{
			Debug.Log ("ccSortingLayer: renderer on " + gameObject.name + " is null!");
		}
	}
}
