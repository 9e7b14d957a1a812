using UnityEngine;

public class PlayerController : MonoBehaviour
{

    public float Speed;
    private void Update()
    {
        // Axis values lie in -1..1.
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        // Vertical input torques about X and horizontal about -Z, so the ball rolls forward and to
        // the right; deltaTime scales the push by frame time.
        GetComponent<Rigidbody>().AddTorque(new Vector3(moveVertical, 0f, -moveHorizontal) * Speed * Time.deltaTime);
    }
}
