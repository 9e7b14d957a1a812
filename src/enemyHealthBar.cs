/*
 * Grows a scrollbar with the hp that rbHP has lost; the bar stays at size 0 until hp first differs
 * from its Start value.
 */
using UnityEngine;
using UnityEngine.UI;
public class enemyHealthBar : MonoBehaviour
{
    [SerializeField]private Scrollbar scrollbar;
    private float initialHP;
    private float localHP;
    [SerializeField]private robotsHp rbHP;
    private bool isboss;
    private void Start()
    {
        isboss =TryGetComponent<bossScripte>(out bossScripte bs);
        initialHP = rbHP.hp;
        scrollbar.size = 0;
    }
    private void Update()
    {
        localHP = rbHP.hp;
        if(isboss&&localHP!=initialHP)
        {
            // Boss bars fill to 0.13 at full loss and others to 0.1. Because the values are floats
            // there is no integer division: a boss at 50 of 100 hp gets 0.13 - 0.5 * 0.13 = 0.065.
            // At 0 hp or below, the bar jumps to 0.265.
            scrollbar.size = localHP > 0 ? 0.13f - localHP / initialHP*0.13f : 0.265f;
        }
        else if (localHP!=initialHP)
        {
            scrollbar.size = localHP > 0 ? 0.1f - localHP / initialHP*0.1f : 0.265f;
        }
    }
}
