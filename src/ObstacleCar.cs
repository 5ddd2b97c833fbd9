/*
 * Drives one traffic car. Awake picks a random speed from carSpeeds, and FixedUpdate moves the
 * Rigidbody forward at that speed while the game is playing. Update deactivates the car once it
 * falls 20 units behind the player and adds its id to GameController's carIdsNoActive list. On
 * touching a matching box collider of another car it takes over that car's velocity. Its animation
 * runs only during play.
 */
using UnityEngine;

public class ObstacleCar : MonoBehaviour {
	
	private float carSpeed;
	
	public float[] carSpeeds = new float[]{ 55f, 60f, 65f }; // IN KM/H

	
	private Vector3 speed;

	float brakeForce = 5f;

	float xSpeed = 3f;
	
	// Speed at which this car rotates.
	protected float rotationSpeed = 3f;
	// Max angle this car rotates around the Z axis.
	protected float rotationAngleZ = 5f;
	// Max angle this car rotates around the Y axis.
	protected float rotationAngleY = 7f;
	
	private Rigidbody rigidbodyObj;
	private Animation animationComponent;
	
	[HideInInspector]
	public int lane;
	private float goalLaneXPosition;
	
	public int commonLevel;
	
	float deactivateOffset = 20f;
	
	private int carId;
	
		void OnEnable() {
		goalLaneXPosition = transform.position.x;
	}
	
	// Use this for initialization
	void Awake () {
		carSpeed = carSpeeds[Random.Range(0, carSpeeds.Length)];
		// Dividing by 3.6 turns km/h into m/s: 60 km/h becomes about 16.7 m/s.
		carSpeed /= 3.6F; // KM/H to MS

		
		speed = new Vector3(0f, 0f, carSpeed);
		rigidbodyObj = gameObject.GetComponent<Rigidbody>();
		

		animationComponent = gameObject.GetComponent<Animation>();
		
	}

	void Start() {
		// The id is the number after the last underscore in the object's name, so a car named
		// Car_7 gets 7; a name without a numeric suffix makes int.Parse throw.
		carId = int.Parse(gameObject.name.Substring(gameObject.name.LastIndexOf("_") + 1  ));
	}
	
	// Update is called once per frame
	void Update () {
		
		if(transform.position.z < GameController.instance.playerTransform.position.z - deactivateOffset) {
			GameController.instance.carIdsNoActive.Add(carId);
			gameObject.SetActive(false);
		}
		
		if(GameController.instance.gameState != GameController.GameState.Playing) {
			animationComponent.Stop();
		} else {
			if(!animationComponent.isPlaying) {
				animationComponent.Play();
			}			
		}
		
		
	}

	void FixedUpdate() {
		if(GameController.instance.gameState == GameController.GameState.Playing) {
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
			rigidbodyObj.MovePosition(rigidbodyObj.position + speed * Time.deltaTime);
		}
	}
	
	
	void OnTriggerEnter(Collider col) {
		
		if(col.tag == "Car" && col.GetType() == typeof(BoxCollider)) {
			
			
			
			Vector3 colCenter = ((BoxCollider)col).center;
			ObstacleCar oc = col.gameObject.GetComponent<ObstacleCar>();

			// Only a box collider centred behind its car's origin (negative local z) counts; this
			// car then moves with that car's current velocity.
			if(colCenter.z < 0) {
				speed = oc.speed;
			}
		}
	}
	
	


	protected void MoveLeft() {
		speed = new Vector3(-xSpeed, 0f, carSpeed);
	}

	protected void MoveRight() {
		speed = new Vector3(xSpeed, 0f, carSpeed);
	}
	
	protected void MoveStraight() {
		speed = new Vector3(0f, 0f, carSpeed);
	}
	
	protected void Brake() {
		speed = new Vector3(0f, 0f, carSpeed - brakeForce);
	}
	
	
}
