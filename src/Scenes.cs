/*
 * Loads scenes by build index, either from the button methods or from Update as soon as
 * SceneChanger becomes active in the hierarchy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scenes : MonoBehaviour
{
    public GameObject SceneChanger;
    public int index;
   
    public void StartGame()
    {
        SceneManager.LoadScene(1);
    }
    public void QuitGame()
    {
        Application.Quit();
        //Close game when play in build!
    }

    void Update()
    {
        // This is checked every frame, so activating SceneChanger or its parents triggers the load
        // of index.
        if(SceneChanger.activeInHierarchy)
            {
                SceneManager.LoadScene(index);

            }
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene(index);
    }
    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

}
