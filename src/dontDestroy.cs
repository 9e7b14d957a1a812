/*
 * Marks this GameObject in Awake so that it survives scene loads.
 */
using UnityEngine;

public class dontDestroy : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
