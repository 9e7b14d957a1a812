/*
 * Homes in on the player-movement object found at wake, moving along the full direction to it each
 * frame at a set speed, then damages and destroys itself when touching layer 8.
 */
using UnityEngine;

public class missile : MonoBehaviour
{
    Transform target;

    int damage;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8) //player
        {
            other.gameObject.GetComponent<playerHealth>().getHp(damage);
            Destroy(this.gameObject);
        }
    }
    void Awake()
    {
        target = FindObjectOfType<playerMvt>().transform;
    }
    void aim()
    {
        // Uses the target's height for its own position, giving a flat yaw angle.
        float angle = Vector3.SignedAngle(Vector3.forward, (target.position - new Vector3(transform.position.x, target.position.y, transform.position.z)).normalized, transform.up);
        transform.rotation = Quaternion.Euler(0, angle, 0);
    }
    public void setValeurs(float s,int dmg)
    {
        speed = s;
        damage = dmg;
    }
    float speed = 1;
    void Update()
    {
        aim();
        // Overrides aim's yaw-only rotation, so the missile also climbs or dives.
        transform.forward = (target.position - transform.position).normalized;
        transform.Translate(transform.forward * speed * Time.deltaTime, Space.World);
    }
}
