/*
 * Records the position of the last Spawn-tagged trigger entered. While the bike is crashed and
 * GameManager.revive is set, it moves the Player there and clears crash. With no checkpoint
 * entered yet, CurrentPos is the origin.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {

    BikeControl BikeScript;
    Vector3 CurrentPos;
    // Use this for initialization
    void Start () {
        BikeScript = GameObject.FindGameObjectWithTag("Player").GetComponent<BikeControl>();
    }
	
	// Update is called once per frame
	void Update () {
        // GameManager resets revive only in Start, so once set, any later crash in that scene load
        // also triggers this move.
        if (BikeScript.crash && GameManager.revive)
        {
            {
                print("InSpawnScriptInnerIff");
                GameObject.FindGameObjectWithTag("Player").transform.position = CurrentPos;
                BikeScript.crash = false;
            }


        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Spawn"))
        {
            CurrentPos = other.gameObject.transform.position;
            print(CurrentPos);
        }
    }
}
