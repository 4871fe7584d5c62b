using UnityEngine;

public class MyForce : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.G))
		{
			Debug.LogError("HI");
			// Pressing G applies a single 400-unit impulse along -Z. A Rigidbody must be on this
			// object.
			GetComponent<Rigidbody>().AddForce(400 * Vector3.back, ForceMode.Impulse);
		}
	}
}
