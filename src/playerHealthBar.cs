using UnityEngine;
using UnityEngine.UI;

public class playerHealthBar : MonoBehaviour
{
    [SerializeField] Scrollbar scrollbar;
    float initialHP, localHP;
    [SerializeField] playerHealth rbHP;
    // Start is called before the first frame update
    void Start()
    {
        // The starting hp is the 100% reference; with 100 initial and 25 now, the bar size is
        // 0.25.
        initialHP= rbHP.hp;
        scrollbar.size= 1;
    }

    // Update is called once per frame
    void Update()
    {
        localHP= rbHP.hp;
        if(localHP!=initialHP)
        {
        scrollbar.size=localHP/initialHP;
        }
    }
}
