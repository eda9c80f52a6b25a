using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CharacterMotor : MonoBehaviour {
	
	public Transform targetTransform;					//Target we want to move to
	public float acceleration;							//How fast should we increase speed
	public float deceleration;							//How Fast should we stop
	public float maxSpeed;								//Max speed we should go
	
	//Components
	private Transform cachedTransform;					//We use the transfom throughout so might not be a bad idea to cache it
	private Rigidbody cachedRigidbody;					//Again, used throughout, so cache it
	
	//Movement related variables
	private Vector3 startingPosition;					//Just to initialize but nto strictly needed
	private Vector3 currentSpeed;						//We also will need to know our current speed, and what direction we should move in
	private float currentRate;							//Rate used to update how fast we are going
	
	void Awake()										//We need to get our components and initialize some Vars
	{
		cachedTransform = transform;
		// RequireComponent ensures this Rigidbody exists.
		cachedRigidbody = rigidbody;
		startingPosition = transform.position;
	}
	
	//Move the character towards the target at a particular speed
	public bool MoveTo(Vector3 destination, float acceleration, float stopDistance, bool ignoreY)
	{
		Vector3 heading;								//Heading is a vector which takes into account the distance and direction
		heading = destination - cachedTransform.position; //We can know how far away we are by subtracting our current position from our destination
		
		
		if(ignoreY)										//if you use this for flying you ignore y
		{
			heading.y = 0;
		}
		
		//if we are past the stop distance we should continue to walk towards it
		if(heading.magnitude <= stopDistance)
			return true;
		
		//Physics Manager will handle this.
		cachedRigidbody.AddForce(heading.normalized * acceleration * Time.fixedDeltaTime, ForceMode.Acceleration);
		return false;
	}	
	
	//This will calculate how quickly the player should decelerate, and cap the velocity
	public void ManageSpeed(float deceleration, float maxSpeed, bool ignoreY)
	{
		
		currentSpeed = rigidbody.velocity;				//initialize our current speed to our current velocity
		
		if(ignoreY)
			currentSpeed.y = 0;
		
		if(currentSpeed.magnitude > 0)					//if our velocity > 0 we should check to see if we should should slow down
		{
		// Drag grows with horizontal speed. Example: speed 4, deceleration 10, step 0.02 s removes
		// 0.016 units/s per step.
		rigidbody.AddForce(currentSpeed * -1 * deceleration * Time.fixedDeltaTime, ForceMode.Acceleration); //Decelerate
			if(rigidbody.velocity.magnitude > maxSpeed)	//Cap at max velocity
			{
				rigidbody.velocity += Vector3.ClampMagnitude(currentSpeed, maxSpeed) - currentSpeed; //Cap at max Velocity
			}
		}
		
		
	}
	
	//We will do this in fixed update as we are using forces
	void FixedUpdate()
	{
		if(targetTransform)
		{
			// Within 0.3 horizontal units no push is applied, but deceleration below still runs.
			MoveTo(targetTransform.position, acceleration, .3f, true); //we do the movement first
			ManageSpeed(deceleration, maxSpeed, true);	//We slow down and cap the velocity to the max speed
		}
	}
}
