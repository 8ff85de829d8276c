using UnityEngine;

/// <summary>
/// On the main camera: follows target, the spawned bike, at a fixed offset.
/// </summary>
public class BikeCamera : MonoBehaviour {
    public Transform target;
    public Vector3 offset = new Vector3(0, 3, -8);

    void LateUpdate () {
        transform.position = target.position + offset;
    }
}
