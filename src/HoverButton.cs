/*
 * Swaps a tk2d button's sprite between hoverSprite and the up sprite recorded at Start. The choice
 * depends on whether a ray from the main camera through the mouse hits this object's collider.
 * While the button is held down, the sprite is left as it is.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dButton))]
[RequireComponent(typeof(tk2dSprite))]
public class HoverButton : MonoBehaviour {

	private tk2dSprite sprite;

	private tk2dButton button;

	public string hoverSprite;
	private string normalSprite;

	void Start () {
		this.button = this.GetComponent<tk2dButton>();
		this.normalSprite = this.button.buttonUpSprite;
		sprite = this.GetComponent<tk2dSprite>();
	}

	void Update () {
		if(!this.button.buttonDown){
			var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(this.collider.Raycast(ray,out hit, 100000000)){
				sprite.spriteId = this.sprite.GetSpriteIdByName(this.hoverSprite);
			}else{
				sprite.spriteId = this.sprite.GetSpriteIdByName(this.normalSprite);
			}
		}
	}
}
