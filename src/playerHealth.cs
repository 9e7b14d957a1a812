/*
 * Subtracts damage from hp and plays a hurt sound if nothing is playing. At zero or below, it
 * plays the death sound, freezes time and shows deathPanel.
 */
using UnityEngine;

public class playerHealth : MonoBehaviour
{
    public int hp;
    AudioSource sfx;
    public AudioClip damageSfx, deathSfx;
    public GameObject deathPanel;

    // Start is called before the first frame update
    void Start()
    {
        // Death sets the time scale to 0, so this resets it when the scene loads again.
        Time.timeScale = 1f;
        sfx = this.gameObject.GetComponent<AudioSource>();
        deathPanel.SetActive (false);
    }

    public void getHp(int damage)
    {
        hp -= damage;
        if(!sfx.isPlaying)
        {
            sfx.clip = damageSfx;
            sfx.Play();
        }
        
        if (hp <= 0)
        {
            sfx.clip = deathSfx;
            sfx.Play();
            Time.timeScale = 0f;
            deathPanel.SetActive(true);
        }
    }
}
