/*
 * SetRearMirroBorder looks up the camera tagged RearMirrorCamera when it is called and makes it
 * this canvas's world camera, so it must run after that camera exists.
 */
using UnityEngine;

public class SecondCameraCanvas : MonoBehaviour {

	public static SecondCameraCanvas instance;

	Canvas canvas;

	void Awake() {
		instance = this;
		canvas = gameObject.GetComponent<Canvas>();
	}


	public void SetRearMirroBorder() {
		Camera camRearMirror = GameObject.FindGameObjectWithTag("RearMirrorCamera").GetComponent<Camera>();
		canvas.worldCamera = camRearMirror;
	}
}
