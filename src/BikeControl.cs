using UnityEngine;

/// <summary>
/// The bike's state. crash is set when the bike has crashed; Spawn clears it after a revive.
/// </summary>
public class BikeControl : MonoBehaviour {
    public bool crash;
}
