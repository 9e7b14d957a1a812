using UnityEngine;

public class robotsHp : MonoBehaviour
{
    public int hp;
    [SerializeField] private GameObject explousion;
    private AudioSource sfx;
    [SerializeField] private AudioClip destroySound;
    [SerializeField] Transform bommbingPos;

    /// <summary>
    /// Needs an object named "soundMixer" with an AudioSource in the scene, or Awake throws.
    /// </summary>
    private void Awake()
    {
        sfx=GameObject.Find("soundMixer").GetComponent<AudioSource>();
    }

    public void damage(int dmg)
    {
        // A hit can push hp below zero; only the hit that takes hp to 0 or under kills, so later
        // hits before the destroy runs do not explode it again.
        hp -= dmg;
        if (hp <= 0 && hp + dmg > 0)
        {
            // Explodes at bommbingPos when it is set, otherwise at the enemy's own position.
            GameObject B = Instantiate(explousion, bommbingPos==null?transform.position:bommbingPos.position,Quaternion.identity);
            sfx.clip = destroySound;
            // The shared source is moved here and plays on, since it lives on another object that
            // is not destroyed.
            sfx.gameObject.transform.position = transform.position;
            sfx.Play();
            if(TryGetComponent<Boss>(out Boss bss))
            {
                bss.showWinPanel();
            }
            // The explosion effect is removed after 2 seconds.
            Destroy(B, 2);
            Destroy(gameObject);
        }
    }
}
