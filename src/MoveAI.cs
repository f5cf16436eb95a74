/*
 * Moves an object with a CharacterController along a loop of waypoints. Each frame it turns toward
 * the current target and steps toward it, then moves on to the next target once it is within 2
 * units.
 */
using UnityEngine;
using UnityEngine.UI;

/* 
 *  Depicts a waypoint-following behaviour
 */

public class MoveAI: MonoBehaviour
{
    public Transform[] wayPoints;
    int index;
    CharacterController cc;
    public int gravity = 10;
    Vector3 des;
    public int rotationSpeed;
    public bool check;
    public float speed;
    Transform destination;
    bool canIMove;

    // Use this for initialization
    void Start()
    {
        canIMove = true;
        index = 0;
        cc = gameObject.GetComponent<CharacterController>();
        destination = wayPoints[index];
    }

    // Update is called once per frame
    void Update()
    {
        if (canIMove)
        {
            MoveTrain(destination);
        }

            // With three waypoints, reaching the third sets index to 3 and keeps that target; the
            // next frame, still close, resets index to 0 and heads back to the first.
            if (Vector3.Distance(transform.position, destination.position) < 2)
            {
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

    void MoveTrain(Transform t)
    {
        des = t.position - transform.position;
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation(t.position - transform.position), Time.deltaTime * rotationSpeed);
        des = des.normalized;
        // Gravity is subtracted after normalizing, so the normalizing step does not shrink the
        // downward pull.
        des.y -= gravity * Time.deltaTime;
		cc.Move (des * Time.deltaTime * speed);
    }
}
