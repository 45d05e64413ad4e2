/*
 * Runs a pooled soldier with Forward, Shotting, Run and Die states. In Forward it walks toward the
 * cannon until its x is within 0.1 of targetPos. It then shoots every shotTime seconds, and each
 * shot may cost the player one hp. Once GameManager flags the boss dead, every enemy switches to
 * Run and leaves toward +x. BeBomb updates the kill counts, throws and spins the body, and the Die
 * state returns it to its "Enemy_UP" or "Enemy" pool once it drops to y -5. OnSpawn adds the enemy
 * to SpawnManager's live count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour,IReusable,IBeBomb
{
    public bool isUp;
    private Rigidbody2D rb;
    private Animator anim;
    public float speed=10;
    public float shotTime = 3f;
    public float accuracy = 50;
    private Collider2D coll;

    public Connon target;
    public Vector3 targetPos;
    public float targetMinDistance;
    public float targetMaxDistance;

    [Header("死亡相关")]
    public float bombForce;
    public float rotateSpeed;

    [Header("射击相关")]
    private float shotTimer;
    public EnemyState state;
    /// <summary>
    /// Awake runs once per pooled instance, so targetPos, including its random offset, is kept
    /// across respawns.
    /// </summary>
    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        state = EnemyState.Forward;
        coll = GetComponent<Collider2D>();
        anim = GetComponent<Animator>();
        target = FindObjectOfType<Connon>();
        if (isUp)
        {
            targetPos = GameObject.Find("Wall/ShotPos").transform.position;
        }
        else
        {
            targetPos = target.transform.position;
        }
        // The stop point is shifted along x by a random distance. For example, with min 1 and max
        // 3 it lands 1 to 3 units right of the wall shot point (when isUp) or of the cannon.
        targetPos.x += Random.Range(targetMinDistance, targetMaxDistance);
    }
    public void Init()
    {
        // Accuracy comes from the chosen difficulty and replaces the default of 50.
        accuracy = MonoSingleton<GameManager>.GetInstance().enemyAccuracy;
        coll.enabled = true;
        transform.rotation = Quaternion.identity;
        state = EnemyState.Forward;
    }

    // Update is called once per frame
    void Update()
    {
        // This check runs before the switch every frame, so once the boss is dead it replaces any
        // state, Die included.
        if (MonoSingleton<GameManager>.GetInstance().BossIsDie)
        {
            state = EnemyState.Run;
        }
        switch (state)
        {
            case EnemyState.Forward:
                if (!anim.GetBool("isRun"))
                {
                    anim.SetBool("isRun", true);
                }

                // Movement heads toward the cannon itself, but the stop test below compares only x
                // against targetPos.
                Vector3 direction = (target.transform.position- transform.position).normalized;
                transform.Translate(direction * speed * Time.deltaTime);

                if (Mathf.Abs(targetPos.x - transform.position.x) <= 0.1f)
                {
                    state = EnemyState.Shotting;
                }
                break;
            case EnemyState.Shotting:
                if (!anim.GetBool("isShotting"))
                {
                    anim.SetBool("isShotting", true);
                    anim.SetBool("isRun", false);
                }
                shotTimer += Time.deltaTime;
                // With shotTime 3 the enemy fires every 3 s. The first shot comes 3 s after it
                // starts shooting unless shotTimer already held time from an earlier pooled life.
                if (shotTimer >= shotTime)
                {
                    Shot();
                    shotTimer = 0;
                }

                break;
            case EnemyState.Run:
                anim.SetBool("isRun", true);
                anim.SetBool("isShotting", false);
                transform.localScale = new Vector3(1, 1, 1);
                transform.Translate(Vector3.right * speed * Time.deltaTime);
                break;
            case EnemyState.Die:
                if (transform.position.y <= -5)
                {
                    if (isUp)
                    {
                        MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Enemy_UP", gameObject);
                    }
                    else
                    {
                        MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Enemy", gameObject);
                    }
                }
                break;

        }
    }

    public void Shot()
    {
        anim.SetTrigger("Shot");
        SingletonBase<AudioMgr>.GetInstance().PlaySound("开枪", false);
        // Random.Range with int arguments excludes its upper bound, so the roll is 0 to 99. An
        // accuracy of 20 hits on 21 of the 100 values.
        if (Random.Range(0,100)<= accuracy)
        {
            MonoSingleton<GameManager>.GetInstance().hp--;
            SingletonBase<UIManager>.GetInstance().GetPanel<GamePanel>("GamePanel").PlayHurtAnim();
            SingletonBase<UIManager>.GetInstance().GetPanel<GamePanel>("GamePanel").UpdateUI();
        }
    }

    public void BeBomb(Vector3 pos)
    {
        // These counters are lowered here and raised again by OnSpawn when the pool reuses the
        // enemy.
        MonoSingleton<SpawnManager>.GetInstance().currentEnemyNum--;
        MonoSingleton<GameManager>.GetInstance().killEnemyNum++;
        int angle = Random.Range(0, 360);
        transform.rotation = Quaternion.Euler(0, 0, angle);
        //受到伤害，执行死亡方法
        Quaternion tiltLeft = Quaternion.Euler(0, 0, 45);
        Quaternion tiltRight = Quaternion.Euler(0, 0, -45);
        Vector3 force = new Vector3();
        // A blast on the right gives about (-0.71, 0.71) in world space, throwing the body up and
        // away from it, as in Boss.BeBomb.
        if (pos.x > transform.position.x)
        {
            force = tiltLeft * Vector3.up;
        }
        else
        {
            force = tiltRight * Vector3.up;
        }
        rb.AddForce(force * bombForce);
        StartCoroutine(RotateSelf());
        anim.SetBool("isDie", true);
        state = EnemyState.Die;
    }

    /// <summary>
    /// The loop has no exit, so the body keeps spinning with its collider off until it leaves the
    /// scene.
    /// </summary>
    public IEnumerator RotateSelf()
    {
        coll.enabled = false;
        while (true)
        {
            transform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);
            yield return 0;
        }
    }

    public void OnSpawn()
    {
        Init();
        MonoSingleton<SpawnManager>.GetInstance().currentEnemyNum++;
    }

    public void OnUnSpawn()
    {
        state = EnemyState.Forward;
    }
}
