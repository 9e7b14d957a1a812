/*
 * Boss enemy that turns toward the player, walks in, and within distanceToShoot mixes bullet
 * bursts with timed missiles while driving the isrunning and isattacking animator flags. Awake
 * caches the starting hp, the player, the animator and the player's first child, which bullets aim
 * at. Update runs the same wake-up test as the other enemies and calls aim every active frame. Out
 * of range it then runs follow and the missile timer; in range it runs shootB and the missile
 * timer. The R-prefixed countdowns and waitTimeForNextBR start at 0, so the first missile and the
 * first bullet fire on the first frame they are checked.
 */
using UnityEngine;

public class bossScripte : MonoBehaviour
{
    [SerializeField] private int NumberOfBullets = 5;//can change the sriks acording to the diffculity
    private float waitTimeForNextB = 4;
    private Transform player;
    [SerializeField] private float speed;
    [SerializeField] private float distanceToStop;
    [SerializeField] private float missileSpeed;
    [SerializeField] private float shootMissleTime;
    [SerializeField] private float distanceToShoot;
    [SerializeField] private float bulletSpeed;
    [SerializeField] private float shootBulletTime;
    [SerializeField] private GameObject bomb;
    [SerializeField] private GameObject bullet;
    [SerializeField] private Transform missleShootPosition;
    [SerializeField] private Transform bulletsShootPosition;

    private float RshootMissleTime;
    private float RshootBulletTime;

    [SerializeField] private int missleDmg;
    [SerializeField] private int BulletDmg;

    private int numberOfBulletsC = 0;
    private float waitTimeForNextBR;

    private Animator animator;

    private Transform target;
    [SerializeField] private float startChasing;
    private int initialHealth;

    private void Awake()
    {
        initialHealth = GetComponent<robotsHp>().hp;

        player = FindObjectOfType<playerMvt>().transform;
        animator = GetComponent<Animator>();
        target = player.GetChild(0);
    }
    private void aim()
    {
        // The offset takes the player's y, so only the horizontal bearing counts; a player
        // straight along +X gives 90 degrees.
        float angle = Vector3.SignedAngle(Vector3.forward, (player.position - new Vector3(transform.position.x, player.position.y, transform.position.z)).normalized, transform.up);
        // In the attack pose (attacking and not running), the body is turned 45 degrees less than
        // the bearing; otherwise it faces the player directly.
        if (!animator.GetBool("isrunning") && animator.GetBool("isattacking"))
        {
            transform.rotation = Quaternion.Euler(0, angle - 45, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, angle, 0);
        }
    }

    private void follow()
    {
        if (!animator.GetBool("isrunning") || animator.GetBool("isattacking"))
        {
            animator.SetBool("isrunning", true);
            animator.SetBool("isattacking", false);
        }
        transform.Translate(new Vector3(transform.forward.x, 0, transform.forward.z) * speed * Time.deltaTime, Space.World);//vers le player tjrs
    }


    private void shootBomb()
    {
        // Resetting the countdown here is what spaces missiles shootMissleTime seconds apart,
        // since bombing only counts down otherwise.
        RshootMissleTime = shootMissleTime;

        GameObject BB = Instantiate(bomb, missleShootPosition.position, Quaternion.identity);
        // The missile component is added at runtime and set up through setValeurs; the spawned
        // object is removed after 5 seconds, whether or not it hits.
        BB.AddComponent<missile>();
        BB.GetComponent<missile>().setValeurs(missileSpeed, missleDmg);
        Destroy(BB, 5);
    }
    private void shootBullets()
    {
        numberOfBulletsC++;

        RshootBulletTime = shootBulletTime;
        GameObject BB = Instantiate(bullet, bulletsShootPosition.position, Quaternion.identity);
        BB.AddComponent<moveBullet>();
        BB.transform.forward = transform.forward;
        // The direction is the raw offset to the target, not normalized; moveBullet normalizes it
        // when moving, so bulletSpeed alone sets the pace.
        BB.GetComponent<moveBullet>().changer((target.position - bulletsShootPosition.position), bulletSpeed, BulletDmg);
        Destroy(BB, 5);
    }
    private void shootB()
    {
        // Burst cycle: with NumberOfBullets at 5, five shots go out shootBulletTime apart. The
        // next call resets the count and starts a 4-second pause, and then the cycle repeats.
        if (waitTimeForNextBR <= 0)
        {
            if (numberOfBulletsC < NumberOfBullets)
            {
                if (RshootBulletTime <= 0)
                {
                    shootBullets();
                }
                else
                {
                    RshootBulletTime -= Time.deltaTime;
                }
            }
            else
            {
                numberOfBulletsC = 0;
                waitTimeForNextBR = waitTimeForNextB;
            }
        }
        else
        {
            waitTimeForNextBR -= Time.deltaTime;
        }
    }

    private void Update()
    {
        // The test passes whenever the player is within startChasing or the boss's hp is below its
        // Awake value.
        if (Vector3.Distance(transform.position, player.position) < startChasing || initialHealth > GetComponent<robotsHp>().hp)
        {
            aim();
            if (Vector3.Distance(transform.position, player.position) > distanceToStop)
            {
                follow();
                // Inside distanceToShoot the check below runs bombing, so the missile countdown
                // runs once a frame.
                if (Vector3.Distance(transform.position, player.position) >= distanceToShoot)
                {
                    bombing();
                }
            }
            // When the distance is at most distanceToStop but at least distanceToShoot, neither
            // block calls bombing or shootB, so the boss stands without firing.
            if (Vector3.Distance(transform.position, player.position) < distanceToShoot)
            {
                // Entering the attack pose also makes the next aim call apply the 45-degree
                // offset.
                if (animator.GetBool("isrunning") || !animator.GetBool("isattacking"))
                {
                    animator.SetBool("isrunning", false);
                    animator.SetBool("isattacking", true);
                }
                shootB();
                bombing();
            }
        }
    }
    private void bombing()
    {
        if (RshootMissleTime <= 0)
        {
            shootBomb();
        }
        else
        {
            RshootMissleTime -= Time.deltaTime;
        }
    }
}
