using UnityEngine;

/// <summary>
/// Any collider entering the trigger activates Pathar; it stays active.
/// </summary>
public class LargeStone : MonoBehaviour {
    public GameObject Pathar;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        Pathar.SetActive(true);
    }
}
