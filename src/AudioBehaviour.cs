using UnityEngine;

/// <summary>
/// Empty; it has no behaviour of its own.
/// </summary>
public class AudioBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
