using UnityEngine;

/// <summary>
/// Spins its tyre about its axle each frame while enabled; Traffic turns it off when the car stops.
/// </summary>
public class RotateTyre : MonoBehaviour
{
    public float speed = 360;

    void Update()
    {
        transform.Rotate(speed * Time.deltaTime, 0, 0);
    }
}
