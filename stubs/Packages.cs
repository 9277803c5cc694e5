// Stand-in for the car package (car controller and camera) and the minimap package: the fields
// that the game sets, and a camera that keeps to the car it follows.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl, useAccelerometerForSteer;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;

    void Update()
    {
        if (playerCar != null)
            transform.position = playerCar.position;
    }
}

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}

public class MapMarker : MonoBehaviour { }
