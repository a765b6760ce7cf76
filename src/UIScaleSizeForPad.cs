/*
 * Holds a single inspector-editable scale factor, 1.2 by default.
 */
using UnityEngine;

public class UIScaleSizeForPad : MonoBehaviour {

	public float PadScaleSize=1.2f;//iphone到ipad缩放比例
	 
}
