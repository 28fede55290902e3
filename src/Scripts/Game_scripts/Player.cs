/*
 * Turns A and D key presses into a signed axis and applies a sideways impulse every frame while it
 * is nonzero. The camera follows the player on x. Falling below y 0 or touching an Obstacle-tagged
 * collider ends the game, after which the body turns kinematic.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    GameManager gM;

    private int axis;
    // Start is called before the first frame update
    void Start()
    {
        gM = GameManager.instance;
    }

    // Update is called once per frame
    void Update()
    {
        ControlInputAxis();
    }

    private void ControlInputAxis()
    {
        if (GameManager.instance.isGameOver) 
        {
            GetComponent<Rigidbody>().isKinematic = true;
            return;
        }

        // Pressing A or releasing D subtracts one, and pressing D or releasing A adds one. Holding
        // only A gives -1, holding only D gives 1, and holding both gives 0.
        if (Input.GetKeyDown(KeyCode.A))
            _A_AXIS();

        if (Input.GetKeyUp(KeyCode.A))
            _D_AXIS();

        if (Input.GetKeyDown(KeyCode.D))
            _D_AXIS();

        if (Input.GetKeyUp(KeyCode.D))
            _A_AXIS();

        Debug.Log(axis);

        switch(axis)
        {
            case -1:
                GetComponent<Rigidbody>().AddForce(-gM.playerForce, 0, 0, ForceMode.Impulse);
                break;

            case 0:
                break;

            case 1:
                GetComponent<Rigidbody>().AddForce(gM.playerForce, 0, 0, ForceMode.Impulse);
                break;
        }

        if (transform.position.y < 0)
            GameManager.instance.InitiateGameOver();
    }

    void LateUpdate()
    {
        if (GameManager.instance.isGameOver)
            return;

        // Only x follows the player; the camera's height and depth stay fixed.
        Camera.main.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
    }

    public void _A_AXIS()
    {
        axis -= 1;
    }

    public void _D_AXIS()
    {
        axis += 1;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Obstacle")
        {
            GameManager.instance.InitiateGameOver();
        }
    }
}
