using UnityEngine;

public class RotateBlade : MonoBehaviour {
    public float Speed;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns Speed degrees about local Y each frame, so spin rate follows frame rate.
        transform.Rotate(0, Speed, 0);
    }
}
