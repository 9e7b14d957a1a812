/*
 * Turns the view with the mouse and fires two attacks that each have a cooldown. Each frame,
 * Update calls aim and then checks the buttons. The left button calls shoot2, which spawns a
 * tomato projectile. The right button calls shoot, which raycasts from the screen centre and
 * damages any robotsHp it hits. Both attacks set an animator bool that the change coroutine clears
 * 0.05 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class aiming : MonoBehaviour
{
    float x,y,mouseX,mouseY;
    [SerializeField] float shootTime, range, shootTime2;
    [SerializeField] LayerMask enemyLayer;
    float shootTimeR, shootTime2R;
    public int damage, leftHandDmg;
    [SerializeField] GameObject tomato, bee;
    [SerializeField] Transform attackPosition;
    public float sensibility;
    [SerializeField] bool changeDir;
    [SerializeField] Animator animator;


    private void Awake()
    {
    }
    private void Start() 
    {
        if(changeDir)
        {
            // Starts the yaw at 90 so the view faces sideways on load; aim() multiplies x by
            // sensibility, so x is divided by it here.
            x=90/sensibility;
        }
    }

    void aim()
    {
        mouseX= Input.GetAxis("Mouse X");
        mouseY= Input.GetAxis("Mouse Y");
        x+=mouseX;
        y-=mouseY;
        // Pitch is limited to ±70 degrees, while the yaw x has no limit.
        y=Mathf.Clamp(y, -70, 70);
        transform.localRotation= Quaternion.Euler(y, 0, 0);
        // Yaw goes on the parent and pitch on this object, so the parent turns only horizontally.
        transform.parent.rotation= Quaternion.Euler(0, x*sensibility, 0);
    }

    void shoot()
    {
     animator.SetBool("leftHandAttack", true);
     StartCoroutine(change("leftHandAttack"));
     shootTime2R=shootTime2;
     // The cooldown is reset before the raycast, so a miss still costs the full shootTime2.
     if(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector2(Screen.width/2, Screen.height/2)), out RaycastHit hit, range))
     {
        if(hit.transform.gameObject.TryGetComponent<robotsHp>(out robotsHp enemy))
        {
            
            Debug.Log(enemy.gameObject.name);
            hit.transform.gameObject.GetComponent<robotsHp>().damage(leftHandDmg);
            Destroy(Instantiate(bee, hit.point, Quaternion.identity),2);
        }
        
     }
    
    }
    IEnumerator change(string j)
    {
        
      yield return new WaitForSeconds(.05f);
     animator.SetBool(j, false);
    }

    void shoot2()
    {
       animator.SetBool("rightHandAttack", true);
      shootTimeR=shootTime;
      GameObject i= Instantiate(tomato, attackPosition.position, Quaternion.identity);
      i.transform.forward= transform.forward.normalized;
      StartCoroutine(change("rightHandAttack"));
      Destroy(i, 4);
    }
    // Update is called once per frame
    void Update()
    {
        aim();
        // The else branch also runs while the button is held, so holding it fires about once every
        // shootTime seconds.
        if(Input.GetMouseButton(0) && shootTimeR<=0)
        {
            shoot2();
        }else{shootTimeR-=Time.deltaTime;}
        if(Input.GetMouseButton(1) && shootTime2R<=0)
        {
            shoot();
        }else{shootTime2R-=Time.deltaTime;}
    }
}
