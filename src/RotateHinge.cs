using UnityEngine;

public class RotateHinge : MonoBehaviour {

    public float Speed;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns about local X opposite to Rotate, per frame, so rate follows frame rate.
        transform.Rotate(-Speed, 0, 0);
    }
}
