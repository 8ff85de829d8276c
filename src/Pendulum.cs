using UnityEngine;

public class Pendulum : MonoBehaviour {
    public Transform from;
    public Transform to;

    public float speed = 0.1f;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {


        // Lerp clamps t at 1, so at speed 0.1 the rotation settles on to after 10 seconds.
        transform.rotation = Quaternion.Lerp(from.rotation, to.rotation, Time.time * speed);
    }
}
