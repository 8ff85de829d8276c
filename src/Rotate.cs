using UnityEngine;

public class Rotate : MonoBehaviour {
    public float Speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns Speed degrees about local X each frame, so spin rate follows frame rate.
        transform.Rotate(Speed, 0, 0);
    }
}
