using UnityEngine;

public class load : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Loads the scene by name as soon as this object starts.
        Application.LoadLevel("testScene");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
