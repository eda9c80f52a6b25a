/*
 * Makes an object wander near its start: roughly once a second it shifts local x and z by random
 * amounts within ±moveRange, and jumps back to the start whenever either axis ends up more than
 * moveRange away.
 */
using UnityEngine;

public class FlyAnchor : MonoBehaviour {
	private float timer;
	private Vector3 startPosition;
	
	public float moveRange = 4f;
	
	void Start () {
		startPosition = transform.localPosition;
	}
	void Update () {
		timer += Time.deltaTime;
		if(timer > 1f){
			transform.localPosition = new Vector3(transform.localPosition.x + Random.Range(-moveRange, moveRange), 
			                                  transform.localPosition.y, 
			                                  transform.localPosition.z + Random.Range(-moveRange, moveRange));
			if(startPosition.x - transform.localPosition.x > moveRange 
			   || startPosition.x - transform.localPosition.x < -moveRange 
			   || startPosition.z - transform.localPosition.z > moveRange 
			   || startPosition.z - transform.localPosition.z < -moveRange)
				   transform.localPosition = startPosition;
			timer = 0f;
		}
	}
}
