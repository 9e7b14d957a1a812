/*
 * Each frame, logs how many children enemys has and loads the scene at build index 5 once one or
 * none remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class enemiesLeft : MonoBehaviour
{
    [SerializeField]private Transform enemys;
    private void Start()
    {

    }

    private void Update()
    {
        Debug.Log(enemys.childCount);
        if (enemys.childCount <= 1)
        {
            SceneManager.LoadScene(5);
        }
    }
}
