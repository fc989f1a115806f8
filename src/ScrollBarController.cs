/*
 * Turns a vertical knob into a scroll position for the rank object. While the left mouse button is
 * held and the pointer is inside the knob's renderer bounds, or a drag is already under way, the
 * knob follows the pointer's world y within minSlide..maxSlide and rank is placed from it.
 */
using UnityEngine;

public class ScrollBarController : MonoBehaviour {
	public bool draging;
	public float maxSlide = 3;
	public int minSlide = -3;
	
	public float totalSlide;
	public float totalSlideSpace;
	
	public static ScrollBarController instance;
	
	public GameObject rank;
	public Vector3 initialRankPosition;
	
	void Awake(){
		instance = this;
		this.totalSlideSpace = maxSlide-minSlide;
		initialRankPosition = rank.transform.position;
	}
	
	public void DestroyScroll(){
		Destroy (this.gameObject);
	}
	
	void Update () {
		if (Input.GetKey(KeyCode.Mouse0)) {
			Vector3 stickCam = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			if ((stickCam.x > this.renderer.bounds.min.x &&
			     stickCam.x < this.renderer.bounds.max.x &&
			     stickCam.y < this.renderer.bounds.max.y &&
			     stickCam.y > this.renderer.bounds.min.y) || this.draging
			    ) {
				this.transform.position = new Vector3(
					this.transform.position.x, 
					stickCam.y, 
					this.transform.position.z);
				
				// The knob is clamped to the slide range. The end of this block still sets draging in
				// the same frame.
				if (stickCam.y < this.minSlide ) {
					this.transform.position = new Vector3(
						this.transform.position.x, 
						minSlide, 
						this.transform.position.z);
					
					this.draging = false;
				} else if (stickCam.y>this.maxSlide){
					this.transform.position = new Vector3(
						this.transform.position.x, 
						maxSlide, 
						this.transform.position.z);
					
					this.draging = false;
				}
				
				// With the knob at maxSlide, rank stays at its start y, and at minSlide it moves
				// down by totalSlide. With a range of -3..3 and totalSlide 10, a knob y of 0 gives
				// 1 - 3/6 = 0.5, so rank sits 5 below its start.
				rank.transform.position = new Vector3(this.initialRankPosition.x,
				                                      this.initialRankPosition.y - this.totalSlide * (1 - (this.transform.position.y-this.minSlide) / this.totalSlideSpace),
				                                      this.initialRankPosition.z);
				
				this.draging = true;
			}
		}else {
			this.draging = false;
		}
	}
}
