/*
 * Flying enemy that closes on the player and fires from a standoff. After the shared wake-up test,
 * while farther than distanceToStop, it moves along its flattened forward. Otherwise it counts
 * RfireRate down and shoots when it reaches 0. Every active frame it yaws toward the player and
 * pitches by rot, which tilts it while moving and levels it while holding position.
 */
using UnityEngine;

public class drone : MonoBehaviour
{
    private Transform player;
    [SerializeField] private float speed;
    [SerializeField] private float distanceToStop;
    [SerializeField] private float fireRate;
    [SerializeField] private float bulletSpeed;
    [SerializeField] private float hittingRange;
    [SerializeField] private GameObject bullets;
    [SerializeField] private Transform shootingPoint;
    private float RfireRate;
    private float rot;
    [SerializeField] private int Bulletdamage;
    [SerializeField] private float startChasing;
    private int initialHealth;


    private void Awake()
    {
        player = FindObjectOfType<playerMvt>().transform;
        initialHealth = GetComponent<robotsHp>().hp;
    }
    private void attack()
    {
        RfireRate = fireRate;
        GameObject BB = Instantiate(bullets, shootingPoint.position, Quaternion.identity);
        BB.AddComponent<moveBullet>();
        // This aim keeps the vertical offset and is measured from the drone's position rather than
        // shootingPoint, so bullets head at the player in 3D.
        Vector3 dir = (player.position - transform.position).normalized;
        BB.GetComponent<moveBullet>().changer(dir, bulletSpeed, Bulletdamage);
        Destroy(BB, 10);
    }

    private void follow()
    {
        transform.Translate(new Vector3(transform.forward.x, 0, transform.forward.z) * speed * Time.deltaTime, Space.World);//vers le player tjrs
    }

    private void Update()
    {
        if (Vector3.Distance(transform.position, player.position) < startChasing || initialHealth > GetComponent<robotsHp>().hp)
        {
            if (Vector3.Distance(transform.position, player.position) > distanceToStop)
            {
                follow();
                // rot moves 1 degree per frame and is clamped to 0..20: 25 moving frames give 20,
                // and then 5 stationary frames bring it to 15.
                rot += 1;
            }
            else
            {
                rot -= 1;
                if (RfireRate <= 0)
                {
                    // RfireRate starts at 0, so the first shot fires on the first frame within
                    // distanceToStop, and later shots follow about every fireRate seconds.
                    attack();
                }
                else
                {
                    RfireRate -= Time.deltaTime;
                }
            }
            rot = Mathf.Clamp(rot, 0, 20);
            float angle = Vector3.SignedAngle(Vector3.forward, (player.position - new Vector3(transform.position.x, player.position.y, transform.position.z)).normalized, transform.up);
            transform.rotation = Quaternion.Euler(rot, angle, 0);
        }
    }

}
