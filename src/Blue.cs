/*
 * Controls an enemy that creeps down at 0.5 units per second until y = 2.5, waits half a second
 * there, then dashes down at 20 units per second and is removed below y = -5.5. Trigger hits
 * destroy Missile-layer objects, cost one hp and kill the enemy at zero. A hit also sets a
 * downward velocity of 2 while the enemy is above y = 1.
 */
using UnityEngine;

public class Blue : MonoBehaviour
{
    public int hp = 1;
    private Animator animator;

    private MonsterState state = MonsterState.MonsterState_NONE;

    public enum MonsterState
    {
        MonsterState_NONE = -1,
        MonsterState_IDLE,	//待機
        MonsterState_DAMEGE,//ダメージ
        MonsterState_DIE,	//死
    };

    void Kill()
    {
        Destroy(gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }


    public void Die()
    {
        state = MonsterState.MonsterState_DIE;
        // With the enum values as declared, DIE is passed to the Animator as the integer 2.
        animator.SetInteger("State", (int)state);

        // 当たり判定をやめる.
        renderer.collider2D.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        int layer = other.gameObject.layer;
        // The hp loss below applies to every trigger, not just Missile-layer ones; with hp
        // starting at 1, the first hit kills.
        if (layer == LayerMask.NameToLayer("Missile"))
        {
            Destroy(other.gameObject);
        }
        hp -= 1;
        if (hp <= 0)
        {
            Kill();
        }
        if (isDown == true)
        {
            isDown = false;
        }
    }
    public bool isDown = true;
    private float _holdTime = 0.0f;
    // Update is called once per frame
    void Update()
    {
        if (transform.position.y <= 2.5f)
        {
            transform.position += new Vector3(0f, 0f, 0f);
            _holdTime += Time.deltaTime;
            // _holdTime keeps counting, so once past 0.5 s the dash continues every frame at 20 units
            // per second.
            if (_holdTime >= 0.5f)
            {
                Debug.Log("go~~~~~~~~~~~~~~" + _holdTime);
                transform.Translate(0, -20 * Time.deltaTime, 0);
            }
            // Only checked in this lower branch, which every position below -5.5 falls into.
            if(transform.position.y <= -5.5f)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            transform.Translate(0, -0.5f * Time.deltaTime, 0);
        }

        if (isDown == false)
        {
            Debug.Log("isDown == false");
            if (gameObject.transform.position.y >= 1)
            {
                gameObject.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
                gameObject.rigidbody2D.velocity = new Vector2(0f, -2f);
            }
        }
    }
}
