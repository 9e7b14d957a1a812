using UnityEngine;

public class PlayerController : MonoBehaviour
{

    public float Speed;
    private void Update()
    {
        // Axis values lie in -1..1.
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        // Horizontal input torques about X and vertical about Z; deltaTime scales the push by
        // frame time.
        GetComponent<Rigidbody>().AddTorque(new Vector3(moveHorizontal, 0f, moveVertical) * Speed * Time.deltaTime);
    }
}
