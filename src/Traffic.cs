/*
 * Drives an AI car around wayPoints with a CharacterController. It stops whenever any of three
 * forward rays, each 2.5 units long, hits traffic, a passenger or part of the player. Tyre
 * rotation is switched on and off with the movement.
 */
using UnityEngine;

public class Traffic : MonoBehaviour
{
    public Transform[] wayPoints;
    private Transform destination;
    private int index;
    public int speed = 10;
    public int gravity = 10;
    private RaycastHit hit;
    private CharacterController cc;
    private Vector3 direction;
    private bool canIMove;
    public Transform raycastTransform1;
    public Transform raycastTransform2;
    public Transform raycastTransform3;
    public RotateTyre[] tyres;


	void Start ()
    {
        index = 0;
        canIMove = true;
        cc = gameObject.GetComponent<CharacterController>();
        destination = wayPoints[index];
	}
	
	
	void Update ()
    {
        // Rays are tried in order, and the first one that hits a car, a passenger or the player
        // stops the car; when none does, it moves on.
        if (Physics.Raycast(raycastTransform1.position, raycastTransform1.forward, out hit, 2.5f)
            && (hit.transform.tag == "Traffic" || hit.transform.tag == "Passenger" || hit.transform.root.tag == "Player"))
        {
            canIMove = false;
            SpinTyres(false);
        }

        else if (Physics.Raycast(raycastTransform2.position, raycastTransform2.forward, out hit, 2.5f)
            && (hit.transform.tag == "Traffic" || hit.transform.tag == "Passenger" || hit.transform.root.tag == "Player"))
        {
            canIMove = false;
            SpinTyres(false);
        }

        else if (Physics.Raycast(raycastTransform3.position, raycastTransform3.forward, out hit, 2.5f)
            && (hit.transform.tag == "Traffic" || hit.transform.tag == "Passenger" || hit.transform.root.tag == "Player"))
        {
            canIMove = false;
            SpinTyres(false);
        }

        else
        {
            canIMove = true;
            SpinTyres(true);
        }

        if(canIMove)
        Move(destination);
        // The waypoint check runs even while the car is stopped, so a car held up near a point
        // still switches target.
        if (Vector3.Distance(transform.position, destination.position) < 2)
        {
            // With three waypoints, index goes 0, 1, 2 and then 3, while the target stays
            // wayPoints[2]. On the next frame the car is still near that point, so index wraps to
            // 0 and the car heads back to the first waypoint.
            if (index < wayPoints.Length)
            {
                index++; 
            }
            else
            {
                index = 0;
            }
            if (index < wayPoints.Length)
            {
                destination = wayPoints[index];
            }
        }
	}

    void Move(Transform t)
    {
        direction = t.position - transform.position;
        // Lerp with Time.deltaTime * 5 turns the car part of the way toward the target each frame
        // instead of snapping to face it.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(t.position - transform.position), Time.deltaTime * 5);
        direction = direction.normalized;
        // Gravity is subtracted after normalizing, so it pulls down on top of a unit-length
        // heading. At speed 10 and 0.02 s per frame, each step is about 0.2 units.
        direction.y -= gravity * Time.deltaTime;
        cc.Move(direction * Time.deltaTime * speed);
    }

    void SpinTyres(bool spin)
    {
        foreach (RotateTyre r in tyres)
        {
            r.enabled = spin;
        }
    }
}
