/*
 * Ranged enemy with the same aiming, walking and animator handling as bossScripte. Awake caches
 * the player and the animator, and Start reads the starting hp. Once the player is within
 * startChasing or hp has dropped below that value, each frame it aims and walks forward while
 * farther than distanceToStop. Inside distanceToShoot it runs bombing, which puts the animator in
 * the attack pose and fires a missile whenever its countdown reaches 0.
 */
using UnityEngine;

public class robot : MonoBehaviour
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
    [SerializeField] private float startChasing;
    private int initialHealth;

    private void Awake()
    {
        player = FindObjectOfType<playerMvt>().transform;
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        initialHealth = GetComponent<robotsHp>().hp;
    }

    private void aim()
    {
        // Only the horizontal bearing counts, since the offset takes the player's y; a player
        // straight along +X gives 90 degrees.
        float angle = Vector3.SignedAngle(Vector3.forward, (player.position - new Vector3(transform.position.x, player.position.y, transform.position.z)).normalized, transform.up);
        // In the attack pose the body is turned 45 degrees less than the bearing; otherwise it
        // faces the player directly.
        if (!animator.GetBool("isrunning")&& animator.GetBool("isattacking"))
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
        // transform.forward is horizontal here because Update calls aim, which sets zero pitch and
        // roll, before follow.
        transform.Translate(transform.forward * speed * Time.deltaTime, Space.World);//vers le player tjrs
    }


    private void shootBomb()
    {
        GameObject BB = Instantiate(bomb, missleShootPosition.position, Quaternion.identity);
        BB.AddComponent<missile>();
        BB.GetComponent<missile>().setValeurs(missileSpeed, missleDmg);
        // The spawned missile is removed after 5 seconds, whether or not it hits.
        Destroy(BB, 5);
    }
    private void shootBullets()
    {
        numberOfBulletsC++;
        RshootBulletTime = shootBulletTime;
        GameObject BB = Instantiate(bullet, bulletsShootPosition.position, Quaternion.identity);
        BB.AddComponent<moveBullet>();
        BB.transform.forward = transform.forward;
        // Bullets fly along the robot's current forward, so in the attack pose they leave 45
        // degrees off the direct bearing.
        BB.GetComponent<moveBullet>().changer(transform.forward, bulletSpeed, BulletDmg);
        Destroy(BB, 5);
    }
    private void shootB()
    {
        // Burst cycle: with NumberOfBullets at 5, five shots go out shootBulletTime apart. The
        // next call resets the count and starts a 4-second pause. All countdowns start at 0, so
        // the first shot is immediate.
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
        // The test passes whenever the player is within startChasing or hp is below the value read
        // in Start.
        if (Vector3.Distance(transform.position, player.position) < startChasing || initialHealth > GetComponent<robotsHp>().hp)
        {
            aim();
            if (Vector3.Distance(transform.position, player.position) > distanceToStop)
            {
                follow();
            }
            
            if (Vector3.Distance(transform.position, player.position) < distanceToShoot)
            {
                bombing();
            }
        }
    }
    private void bombing()
    {
        // The flags are written only when the animator is not already in the attack pose.
        if (animator.GetBool("isrunning") || !animator.GetBool("isattacking"))
        {
            animator.SetBool("isrunning", false);
            animator.SetBool("isattacking", true);
        }
        // The countdown starts at 0, so the first missile fires on the first in-range frame and
        // then about every shootMissleTime seconds; unlike in bossScripte, the reset happens here
        // rather than in shootBomb.
        if (RshootMissleTime <= 0)
        {
            RshootMissleTime = shootMissleTime;
            shootBomb();

        }
        else
        {
            RshootMissleTime -= Time.deltaTime;
        }
    }
}
