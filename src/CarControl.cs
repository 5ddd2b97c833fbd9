/*
 * Holds a car's speed, handling and braking settings, and names the tilt and touch control modes.
 */
using UnityEngine;

public class CarControl : MonoBehaviour {

    public enum ControlType { Tilt, Touch }

    public float maxSpeed;	// MAX SPEED
    public float xSpeed;	// HANDLING
    public float brakeStep;	// BRAKING
}
