/*
 * Shows one sprite from mySprites, chosen by using the EffectType value as an index, and fades the
 * renderer's alpha while keeping the colour captured in Start.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (SpriteRenderer))]
public class DamageEffect : MonoBehaviour {
	
	public EffectType myEffect;
	public List<Sprite> mySprites;
	
	public SpriteRenderer myRenderer;
	
	public Color originalColor;
	
	public void Start(){
		myRenderer = gameObject.GetComponent<SpriteRenderer>();
		originalColor = myRenderer.color;
	}
	
	public void SetEffect(EffectType type){
		myEffect = type;
		SetSprite();
	}
	
	public void SetSprite(){
		// The enum value must be a valid index into mySprites.
		myRenderer.sprite = mySprites[(int)myEffect];
	}

	public void SetColor(float alpha){
		Color col = originalColor;
		col.a = alpha;
		myRenderer.color = col;
	}
}
