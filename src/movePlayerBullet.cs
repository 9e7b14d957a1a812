/*
 * Moves a projectile forward each frame. On trigger contact it damages a robotsHp and destroys any
 * missile, then removes itself unless the other object is on layer 8 or 9.
 */
using UnityEngine;

public class movePlayerBullet : MonoBehaviour
{
    [SerializeField] float speed;
    int dmg;
    [SerializeField] GameObject vfx;

   void Awake()
   {
       // The damage value is read once, at spawn, from the first aiming found in the scene.
       dmg= FindObjectOfType<aiming>().damage;
   }
   void OnTriggerEnter(Collider other)
   {
      other.transform.gameObject.TryGetComponent<robotsHp>(out robotsHp b);
      if(b!=null)
      {
        
            Destroy(Instantiate(vfx, transform.position, Quaternion.identity), .3f);
            b.damage(dmg);
       
      }
      if(other.transform.gameObject.TryGetComponent<missile>(out missile s))
      {
                Destroy(other.transform.gameObject);
      }
      if(other.transform.gameObject.layer!=9 && other.transform.gameObject.layer!=8)
      {
            Destroy(gameObject);
      }
       


   }
    // Update is called once per frame
    void Update()
    {
        transform.Translate(transform.forward * speed *Time.deltaTime, Space.World);
    }
    
}
