/*
 * Each physics step sets the obstacle's velocity toward negative z at GameManager's shared speed,
 * so speed changes also apply to obstacles already moving. It turns kinematic on game over and
 * destroys itself past z -20.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    GameManager gM;
    private Rigidbody rb;
    private float zGoal = -20f;

    Vector3 GoalPos;
    void Start()
    {
        gM = GameManager.instance;
        rb = GetComponent<Rigidbody>();

        GoalPos = new Vector3(transform.position.x, 1, zGoal);
    }

    void FixedUpdate()
    {
        if (GameManager.instance.isGameOver)
        {
            rb.isKinematic = true;
            return;
        }

        rb.velocity = new Vector3(0, 0, -gM.obstacleVelocity);

        if (transform.position.z < zGoal)
            Destroy(gameObject);
    }
}
