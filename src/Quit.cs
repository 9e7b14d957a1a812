using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Quit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    public void Update()
    {
      // Application.Quit has no effect inside the editor.
      if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }    
    }
}
