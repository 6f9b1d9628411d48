/*
 * Drags a panel sideways with the pointer. SetActiveSwipe(true) records the pointer and panel
 * start, then each Update eases x toward the start plus the pointer's x offset and clamps it
 * between leftBorderX and half the screen width.
 */
using UnityEngine;

namespace BraroLia{
public class SwipePanelLevel : MonoBehaviour {
	public bool isOn;
	public float speed = 1;

	public float leftBorderX;
	
	Transform tr;

	Vector3 target;
	Vector3 mouseStart;
	Vector3 posStart;
	void Awake(){
		tr = GetComponent<Transform>();	
	}
	float px;

	public void SetActiveSwipe(bool on){
		isOn=on;
		if(isOn==false)
			return;
		mouseStart = Input.mousePosition;
		posStart = tr.position;
		px = tr.position.x;
	}

	void Update () {
		if(!isOn)
			return;
		target = posStart + new Vector3((Input.mousePosition - mouseStart).x,0,0);
		// At speed 1 and 60 fps, each frame closes about 1/60 of the remaining gap.
		px = Mathf.Lerp(px,target.x,Time.deltaTime*speed);
		tr.position = new Vector3(px,tr.position.y,tr.position.z);

		int rightBorderX = Screen.width/2;




		if(leftBorderX > tr.position.x){
			tr.position = new Vector3(leftBorderX,tr.position.y,tr.position.z);
			px = leftBorderX;
		}else if(tr.position.x >rightBorderX){
			tr.position = new Vector3(rightBorderX,tr.position.y,tr.position.z);
			px = rightBorderX;
		}
	}
}
}
