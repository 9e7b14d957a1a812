/*
 * Each frame, turns this object's forward axis toward the main camera.
 */
using UnityEngine;

public class lookAtScript : MonoBehaviour
{
    private void Update()
    {
        transform.LookAt(Camera.main.transform);
    }
}
