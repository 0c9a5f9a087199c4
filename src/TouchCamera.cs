/*
 * Pans, rotates and zooms an orthographic camera rig from touches, using the previous frame's
 * positions. One finger drags; two fingers pan, twist and pinch at once; lifting all fingers
 * clears the state.
 */
using UnityEngine;
 
public class TouchCamera : MonoBehaviour {
	public Camera mainCamera;
	
	private Vector2?[] oldTouchPositions={
		null,
		null
	};
	private Vector2 oldTouchVector;
	private float oldTouchDistance;
	
	void Update() {
		if(Input.touchCount==0){ //handle touch up event
			oldTouchPositions[0]=null;
			oldTouchPositions[1]=null;
		}
		else if(Input.touchCount==1){ //Translate camera
			// A null second slot marks one-finger mode. Coming from two fingers or no touch only
			// records the position, so the first frame does not jump.
			if(oldTouchPositions[0]==null || oldTouchPositions[1]!=null){
				oldTouchPositions[0]=Input.GetTouch(0).position;
				oldTouchPositions[1]=null;
			}
			else{
				Vector2 newTouchPosition=Input.GetTouch(0).position;
				// Orthographic size is half the view height, so 2·size/pixelHeight turns pixels
				// into world units. With size 5 on a 1000-pixel screen, a 100-pixel drag moves 1
				// unit.
				transform.position+=transform.TransformDirection((Vector3)((oldTouchPositions[0]-newTouchPosition)*mainCamera.orthographicSize/mainCamera.pixelHeight*2f));
				oldTouchPositions[0]=newTouchPosition;
			}
		}
		else if(oldTouchPositions[1]==null){ //Handle touch down event(one more finger)
			oldTouchPositions[0]=Input.GetTouch(0).position;
			oldTouchPositions[1]=Input.GetTouch(1).position;
			oldTouchVector=(Vector2)(oldTouchPositions[0]-oldTouchPositions[1]);
			oldTouchDistance=oldTouchVector.magnitude;
		}
		else{ //Double finger touch then pitch and Zoom camera
			Vector2 screen=new Vector2(mainCamera.pixelWidth,mainCamera.pixelHeight);
			
			Vector2[] newTouchPositions={
				Input.GetTouch(0).position,
				Input.GetTouch(1).position
			};
			Vector2 newTouchVector=newTouchPositions[0]-newTouchPositions[1];
			float newTouchDistance=newTouchVector.magnitude;
 
			// Shifts by the old finger midpoint's world offset from the screen centre, twists and
			// zooms, then shifts back by the new midpoint's offset. This keeps the point between
			// the fingers fixed.
			transform.position+=transform.TransformDirection((Vector3)((oldTouchPositions[0]+oldTouchPositions[1]-screen)*mainCamera.orthographicSize/screen.y));
			transform.localRotation*=Quaternion.Euler(new Vector3(0,0,Mathf.Asin(Mathf.Clamp((oldTouchVector.y*newTouchVector.x-oldTouchVector.x*newTouchVector.y)/oldTouchDistance/newTouchDistance,-1f,1f))/Mathf.Deg2Rad));
			// Spreading the fingers from 100 to 200 pixels apart halves orthographicSize.
			mainCamera.orthographicSize*=oldTouchDistance/newTouchDistance;
			transform.position-=transform.TransformDirection((newTouchPositions[0]+newTouchPositions[1]-screen)*mainCamera.orthographicSize/screen.y);

 
			oldTouchPositions[0]=newTouchPositions[0];
			oldTouchPositions[1]=newTouchPositions[1];
			oldTouchVector=newTouchVector;
			oldTouchDistance=newTouchDistance;
		}
	}
}
