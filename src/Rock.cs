using UnityEngine;

public class Rock : MonoBehaviour {
    public GameObject Rocks;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Any collider entering the trigger activates Rocks; it stays active.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Rocks.SetActive(true);
    }
}
