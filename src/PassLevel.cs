using UnityEngine;
using UnityEngine.SceneManagement;

public class PassLevel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fires when a collider tagged "next" enters this object's trigger.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("next"))
        {
            // Loads build index 5.
            SceneManager.LoadScene(5);
            Debug.Log("aaaaaaaaaaa");
        }
    }
}
