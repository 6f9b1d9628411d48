/*
 * Applies the TStyle picked by type from the scene's TextStylesBase to this object's Text, adding,
 * updating or removing its Shadow and Outline. This runs on Awake, also in edit mode, and again
 * every frame while isTest is set.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TextStyle : MonoBehaviour {
	
	public TextStyleType type;
	public bool isTest;
	
	Text text;
	Shadow shadow;
	Outline outline;
	
	TextStylesBase styleBase;
	
	TStyle style;
	
	void Awake(){
		text = GetComponent<Text>();
		styleBase = FindObjectOfType<TextStylesBase>();
		ApplyParams();
	}
	
	void ApplyParams(){
		if(styleBase == null)
			return;
		
		// type indexes styles directly, so the array order must match TextStyleType's values.
		style = styleBase.styles[(int)type];
		
		text.fontSize = style.textSize;
		text.color = style.textColor;
		
		// An Outline is a Shadow too, so only a component of type Shadow itself counts here.
		shadow = System.Array.Find(GetComponents<Shadow>(), s => s.GetType() == typeof(Shadow));
		if(style.useShadow){
			if(shadow == null)
				shadow = gameObject.AddComponent<Shadow>();	
			
			shadow.effectColor=style.shadowColor;
			shadow.effectDistance=style.shadowOffset;
		}else if(shadow != null){
			DestroyImmediate(shadow);
		}
		
		
		// This lookup matches only Outline and its subclasses, never a plain Shadow.
		outline = GetComponent<Outline>();
		if(style.useOutline){
			if(outline == null)
				outline = gameObject.AddComponent<Outline>();	
			
			outline.effectColor=style.outlineColor;
			outline.effectDistance=style.outlineOffset;
		}else if(outline != null){
			DestroyImmediate(outline);
		}
	}
	
	void Update(){
		if(isTest){
			ApplyParams();
		}
	}
}
