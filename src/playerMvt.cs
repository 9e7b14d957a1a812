using UnityEngine;

/// <summary>
/// Player movement: the Horizontal and Vertical axes move it relative to where it faces, speed units a
/// second.
/// </summary>
public class playerMvt : MonoBehaviour
{
    [SerializeField] private float speed;

    private void Update()
    {
        // aiming turns this object, its camera's parent, so the move follows the view's yaw.
        transform.Translate(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed * Time.deltaTime);
    }
}
