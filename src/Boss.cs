/*
 * Activates winPanel when showWinPanel is called; robotsHp calls it on the hit that kills an
 * object carrying this component.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public GameObject winPanel;
    public void showWinPanel()
    {
        winPanel.SetActive(true);
    }

    private void Update()
    {

    }
}
