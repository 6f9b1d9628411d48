/*
 * Samples pointer movement into dx and dy, scaled by frame time, from a press until release.
 * SetIsOn(false) zeroes all the sampled state.
 */
using UnityEngine;

public class SimpleSwipe : MonoBehaviour {

	public float dx;
	public float dy;

	public bool isOn = true;
	public bool isUnscaledDeltaTime;

	float mouseCurrX,mousePrevX,mouseCurrY,mousePrevY;

	bool isSampling;

	float samplingCountdown;

	public void SetIsOn(bool on){
		isOn = on;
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
				// After a press, sampling runs for 1000 seconds of scaled or unscaled time, which
				// in practice covers the whole drag.
				samplingCountdown=1000;
				isSampling=true;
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
				isSampling=false;
				dy = 0;
				dx = 0;
			}


			if(samplingCountdown<0){
				samplingCountdown=0;
				isSampling=false;
			}else{
				if(isUnscaledDeltaTime)
					samplingCountdown-=Time.unscaledDeltaTime;
				else
					samplingCountdown-=Time.deltaTime;

				if(isSampling){
					mousePrevX = mouseCurrX;
					mouseCurrX = Input.mousePosition.x;
					// This is the raw pixel change this frame; below it is multiplied by the frame
					// time, so 6 px at 1/60 s gives 0.1.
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
