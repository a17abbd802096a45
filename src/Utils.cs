/*
 * Tests whether a GameObject's layer is in a mask.
 */
using UnityEngine;

public class Utils : MonoBehaviour 
{
	public static bool IsInLayerMask(GameObject obj, LayerMask layerMask)
    {
		// Layer 8 gives bit 256.
		int objLayerMask = (1 << obj.layer);
		if ((layerMask.value & objLayerMask) != 0)  // Extra round brackets required!
			return true;
		else
			return false;
    }
}
