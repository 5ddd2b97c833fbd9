using UnityEngine;

public class CFX2_AutoRotate : MonoBehaviour {

	/// <summary>
	/// The default rotation is 40 degrees per second around Y.
	/// </summary>
	public Vector3 speed = new Vector3(0, 40, 0);
	
	// Update is called once per frame
	void Update () {
		
		transform.Rotate(speed * Time.deltaTime);
		
	}
}
