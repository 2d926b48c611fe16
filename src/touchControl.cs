/*
 * Turns this object by swipes from the first touch, when that touch lies in the middle band of the
 * screen. Vertical swipes change pitch and horizontal swipes change yaw, one degree per frame
 * each. Once a swipe passes its threshold, RCCCarCamera on the main camera is turned off. Roll is
 * forced to zero every frame.
 */
using UnityEngine;

public class touchControl : MonoBehaviour {
	
	public float minSwipeDistY;
	public float minSwipeDistX;
	
	private Vector2 startPos;
	public GameObject mainCamera;
	public bool touchUI = true;
	
	void Update() 
	{
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x , transform.localEulerAngles.y , 0);
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			// Only the middle band of the screen counts; on a 1000-pixel-wide screen that is x
			// from 320 to 680.
			if(touch.position.x >  Screen.width * 0.32f){
				if(touch.position.x <  Screen.width*0.68f){
					switch (touch.phase){

					case TouchPhase.Began:
						startPos = touch.position;
						break;
				
					case TouchPhase.Moved:
							// Distance is measured from where the touch began, not from the last
							// frame, so once past the threshold every further move adds another
							// degree.
							float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
							if(swipeDistVertical > minSwipeDistY){
								mainCamera.gameObject.GetComponent<RCCCarCamera>().enabled = false;
								var verticalT = Mathf.Sign(touch.position.y - startPos.y);
								if(verticalT > 0){
									transform.Rotate(-verticalT , 0 , 0);
									// An upward step that lands between 20 and 335 degrees is
									// snapped to 335. With the clamp below, pitch stays between 25
									// degrees up and 20 degrees down.
									if(transform.localEulerAngles.x < 335){
										if(transform.localEulerAngles.x > 20){
											transform.localEulerAngles = new Vector3(335,transform.localEulerAngles.y,0);
										}
									}
								}
								if(verticalT < 0){
									transform.Rotate( -verticalT , 0, 0);
									// A downward step that lands between 20 and 335 is snapped back
									// to 20.
									if(transform.localEulerAngles.x > 20){
										if(transform.localEulerAngles.x < 335){
											transform.localEulerAngles = new Vector3(20,transform.localEulerAngles.y,0);
										}
									}
								}
							}
							float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
							if(swipeDistHorizontal > minSwipeDistX){
								mainCamera.gameObject.GetComponent<RCCCarCamera>().enabled = false;
								var horizontalT = Mathf.Sign(touch.position.x - startPos.x);
								if(horizontalT > 0){
									// Yaw has no limit.
									transform.Rotate(0 , horizontalT , 0);
								}
								if(horizontalT < 0){
									transform.Rotate(0 , horizontalT , 0);
								}
							}
						break;
						
					
				}
				}
			}
		}
		
	}
}
