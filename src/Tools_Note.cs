using UnityEngine;

/// <summary>
/// Holds a text note on an object; it has no runtime behavior.
/// </summary>
public class Tools_Note : MonoBehaviour {
	public string text = "Note";
}
