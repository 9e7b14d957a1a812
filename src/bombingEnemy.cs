/*
 * Chases the player, then self-destructs with an area hit. Awake caches the player transform and
 * the starting hp from robotsHp. Update wakes the enemy once the player is within startChasing or
 * it has lost any hp. While farther than distanceToStop it follows; on arrival it clears canBomb
 * and starts the bomb coroutine once. After a one-second delay, the coroutine damages every
 * layer-8 collider the sphere cast touches, then deals the enemy its own remaining hp so that
 * robotsHp destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bombingEnemy : MonoBehaviour
{
    private Transform player;
    [SerializeField] private float speed;
    [SerializeField] private float distanceToStop;
    [SerializeField] private float radious;
    [SerializeField] private float maxDis;
    [SerializeField] private int dmg;
    [SerializeField] private float startChasing;
    private int initialHealth;

    private bool canBomb = true;

    private void Awake()
    {
        player = FindObjectOfType<playerMvt>().transform;
        initialHealth = GetComponent<robotsHp>().hp;
    }
    private void follow()
    {
        StopAllCoroutines();
        if (!canBomb)
        {
            canBomb = true;
        }
        // Turns on yaw only: the angle from world forward to the player is taken about this up
        // axis and applied with zero pitch and roll.
        float angle = Vector3.SignedAngle(Vector3.forward, player.position - transform.position, transform.up);
        transform.rotation = Quaternion.Euler(0, angle, 0);
        // The step is the whole horizontal offset times speed and deltaTime, so the enemy slows as
        // it closes: 10 units away, with speed 0.5 and 0.02 s per frame, it moves 0.1 units.
        transform.Translate((player.position - new Vector3(transform.position.x, player.position.y, transform.position.z)) * speed * Time.deltaTime, Space.World);
    }

    private IEnumerator bomb()
    {
        yield return new WaitForSeconds(1);
        // The sphere of radius radious is swept from the current position along forward for maxDis
        // units, and every collider it touches is returned.
        RaycastHit[] hits = Physics.SphereCastAll(transform.position, radious, transform.forward, maxDis);
        foreach (var item in hits)
        {
            if (item.collider.gameObject.layer == 8)//player
            {
                item.collider.gameObject.GetComponent<playerHealth>().getHp(dmg);
            }
        }
        // Dealing exactly the current hp brings hp to 0, which robotsHp.damage treats as the
        // killing hit.
        GetComponent<robotsHp>().damage(GetComponent<robotsHp>().hp);
    }
    
    private void Update()
    {
        // Comparing against initialHealth means one hit makes it chase from any distance.
        if (Vector3.Distance(transform.position, player.position) < startChasing || initialHealth > GetComponent<robotsHp>().hp)
        {
            if (Vector3.Distance(transform.position, player.position) > distanceToStop && canBomb)
            {
                follow();
            }
            else
            {
                if (canBomb)
                {
                    canBomb = false;
                    StartCoroutine(bomb());
                }
            }
        }
    }
}
