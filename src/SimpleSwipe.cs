using UnityEngine;

/// <summary>
/// Turns mouse drags into per-frame deltas dx and dy, scaled by frame time; a button release
/// switches it off until SetIsOn(true).
/// </summary>
public class SimpleSwipe : MonoBehaviour {

	public float dx;
	public float dy;

	public bool isOn = true;
	public bool isUnscaledDeltaTime;

	float mouseCurrX,mousePrevX,mouseCurrY,mousePrevY;

	bool b;

	float dt;

	public void SetIsOn(bool b){
		isOn = b;
		if(!isOn){
			mouseCurrX = 0;
			mousePrevX = 0;
			mouseCurrY = 0;
			mousePrevY = 0;
			dy = 0;
			dx = 0;
		}
	}

	void Update () {
		if(isOn){
			if(Input.GetMouseButtonDown(0)){
				// Large countdown so sampling stays on while the button is held; once it runs
				// below zero, sampling stops.
				dt=1000;
				b=true;
				dy = 0;
				mouseCurrX = Input.mousePosition.x;
				mousePrevX = mouseCurrX;
				mouseCurrY = Input.mousePosition.y;
				mousePrevY = mouseCurrY;
			}

			if(Input.GetMouseButtonUp(0)){
				// Releasing the button stops sampling and disables the component, so callers must
				// re-enable it for the next swipe.
				isOn=false;
				b=false;
				dy = 0;
				dx = 0;
			}


			if(dt<0){
				dt=0;
				b=false;
			}else{
				if(isUnscaledDeltaTime)
					dt-=Time.unscaledDeltaTime;
				else
					dt-=Time.deltaTime;

				if(b){
					mousePrevX = mouseCurrX;
					mouseCurrX = Input.mousePosition.x;
					dx = mouseCurrX - mousePrevX;

					mousePrevY = mouseCurrY;
					mouseCurrY = Input.mousePosition.y;
					dy = (mouseCurrY - mousePrevY);

				}
			}
			if(isUnscaledDeltaTime){
				dx *= Time.unscaledDeltaTime;
				dy *= Time.unscaledDeltaTime;
			}else{
				dx *= Time.deltaTime;
				dy *= Time.deltaTime;
			}
		}else{
			dx = 0;
			dy = 0;
		}
	}
}
