using UnityEngine;

public class Stones : MonoBehaviour {
    public GameObject Pathar;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        // Any collider entering the trigger activates Pathar; it stays active.
        Pathar.SetActive(true);
    }
}
