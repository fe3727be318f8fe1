/*
 * Sets the layer of a GameObject and, depth first, of every descendant; the string overload first
 * converts the layer name with LayerMask.NameToLayer.
 */
using UnityEngine;

public class Utils : MonoBehaviour {
	public static void ChangeLayerRecursively(GameObject go, string layerName)
	{
        ChangeLayerRecursively(go, LayerMask.NameToLayer(layerName));
	}

	public static void ChangeLayerRecursively(GameObject go, int layer)
	{
        
        go.layer = layer;
        for (int i = 0, imax = go.transform.childCount; i < imax; ++i)
        {
            ChangeLayerRecursively(go.transform.GetChild(i).gameObject, layer);
		}
	}
}
