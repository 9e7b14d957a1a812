/*
 * While enabled, adds x, y and z degrees to the local Euler angles on a repeating call every
 * 0.0167 seconds, about sixty times a second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float x;
    public float y;
    public float z;
    private void OnEnable()
    {
        InvokeRepeating("Rotate", 0.000f, 0.0167f);
    }

    private void OnDisable()
    {
        // Cancelling here keeps each later OnEnable from stacking another repeating Rotate call.
        CancelInvoke();
    }
    void Rotate()
    {
        transform.localEulerAngles += new Vector3(x, y, z);
    }
}
