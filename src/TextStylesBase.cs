/*
 * Holds the styles array that TextStyle indexes by TextStyleType.
 */
using UnityEngine;

public class TextStylesBase : MonoBehaviour {

	public TStyle[] styles;
}
