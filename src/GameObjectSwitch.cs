/*
 * Lets a clicked object either ask the parent's switch manager to show its target in place of the
 * current one, or simply toggle the target on and off.
 */
using UnityEngine;

public class GameObjectSwitch : MonoBehaviour {
	
	public GameObject target;
	public bool sendOnStart = false;
	public string message;
	public bool replace = true;
	
	private GameObjectSwitch_Manager manager;

	void Start () {
		// The manager must sit on the direct parent.
		manager = transform.parent.gameObject.GetComponent<GameObjectSwitch_Manager>();
		
		if(sendOnStart)
			manager.SwitchTo(target, message);
	}
	
	void OnMouseDown () {
		if(replace)
			manager.SwitchTo(target, message);
		else		
			target.SetActive(!target.gameObject.activeInHierarchy);
	}
}
