using UnityEngine;

/// <summary>
/// Both callbacks are empty, so this component has no effect while the game runs.
/// </summary>
public class ScrollOffset : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
