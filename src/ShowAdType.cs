/*
 * Holds a static ad type code that ShowGGoBJ reads. It defaults to 1.
 */
using UnityEngine;

public class ShowAdType : MonoBehaviour {
	public static int ggType=1;
}
