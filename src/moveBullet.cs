/*
 * Projectile set up through changer right after a shooter adds it; until then, direction and speed
 * are zero and it stays put. Each frame it faces direction and moves speed units per second along
 * it. On a trigger contact with a layer-8 object, it calls playerHealth.getHp with its damage and
 * destroys itself.
 */
using UnityEngine;

public class moveBullet : MonoBehaviour
{
    private Vector3 direction;
    private float speed;
    private int damage;
    public void changer(Vector3 dir, float s, int dmg)
    {
        direction = dir;
        speed = s;
        damage = dmg;
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            other.gameObject.GetComponent<playerHealth>().getHp(damage);
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        transform.forward = direction;
        // Normalizing here lets callers pass an unnormalized offset, as bossScripte does, without
        // changing the speed.
        transform.Translate(direction.normalized * speed * Time.deltaTime, Space.World);
    }
}
