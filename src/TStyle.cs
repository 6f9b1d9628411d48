/*
 * One serializable text look: size and color, plus optional shadow and outline settings.
 */
using UnityEngine;

[System.Serializable]
public class TStyle {
	public TextStyleType type;
	public Color textColor;
	public int textSize;
	
	public bool useShadow=true;
	public Color shadowColor = Color.grey;
	public Vector2 shadowOffset;
	
	public bool useOutline=true;
	public Color outlineColor = Color.grey;
	public Vector2 outlineOffset;
}
