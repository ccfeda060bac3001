/*
 * Enemy health and death handling: Start registers the component with FallAttackController, and
 * TakeDamage lowers health. When health first reaches zero, it plays the death animation, stops
 * the enemy's coroutines and movement, and keeps the rotation at that moment. It also adds a kill
 * count in PlayerPrefs and pays health, food and XP to the player singletons. PlaySound plays the
 * attack, hit and death clips through one shared AudioSource.
 */
using UnityEngine;

public class NewBotController : MonoBehaviour {

    public Animation anim;
    public bool canAttack;
    public bool aggressive;
    public bool attacking;

    protected const float TURNSPEED = 5f;
    protected bool changeRot;
    protected bool changeStand;
    protected bool changeWalkRot;
    public float attackTime = 3f;
    public float freedomDistance = 20f;

    [Header("stats")]
    public float health = 10f;
    public float damage = 5f;
    public float foodOnDeath = 10f;
    public float healthOnDeath = 3f;
    public int scoreOnDeath = 20;
    protected Vector3 startPos;

    protected GameObject pl;

    protected float speed;
    public FallAttackButton button;

    [Header("Звуки Атаки/Урона/Смерти")]
    protected AudioSource sound;

    public AudioClip SoundAttack;
    public AudioClip SoundGetHit;
    public AudioClip SoundDeath;

    protected float deathAnimTimer;
    protected bool isDead = false;
    protected Quaternion savedOnDeath;

    void Start()
    {
        // FallAttackController gives markers to Rat and Frog only.
        FallAttackController.Instance.CreateFallAttackButton(this);
    }

    /// <summary>
    /// The outer health &gt; 0 check drops hits on a dead enemy, so death rewards are paid once.
    /// Example: health 10, two hits of 5 give 5 (hit sound), then 0 (death branch); a third hit
    /// does nothing.
    /// </summary>
    public void TakeDamage(float value)
    {
        if (health > 0)
        {
            health -= value;
            if (health <= 0)
            {
                deathAnimTimer = 8;
                anim.CrossFade("death");
                StopAllCoroutines();
                speed = 0;
                isDead = true;
                PlaySound(SoundDeath);
                savedOnDeath = transform.rotation;

                // The key is the GameObject name plus "Kills", so enemies with the same name share
                // one counter. A key that is missing reads as 0, so the first kill stores 1.
                PlayerPrefs.SetInt(this.name + "Kills", PlayerPrefs.GetInt(this.name + "Kills") + 1);
                // Rewards are added with no clamp here, so health or food may go above their
                // maximum unless PlayerController limits them.
                PlayerController.Instance.healthCurrent += healthOnDeath;
                PlayerController.Instance.foodCurrent += foodOnDeath;
                GameManager.Instance.playerInfo.xpCurrency += scoreOnDeath;
                GameManager.Instance.playerInfo.XP += scoreOnDeath;
            }
            else
            {
                PlaySound(SoundGetHit);
            }
        }
    }

    public void PlaySound(AudioClip clip)
    {
        // A clip slot left empty in the inspector gives silence instead of an error.
        if (clip == null)
        {
            return;
        }

        // Перезапускает клип, если он проигрывается
        sound.volume = 1f;
        // Clips are compared by name, so a different clip with the same name keeps the old one. In
        // every case Play restarts the clip from the start.
        if (sound.clip == null || sound.clip.name != clip.name)
        {
            sound.clip = clip;
        }

        sound.Play();
    }
}
