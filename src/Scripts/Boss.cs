/*
 * Runs the boss, which alternates between resting and walking, each phase lasting a random time
 * drawn once when the phase begins. While walking it patrols back and forth between two points set
 * from its start position. Update drives these two states and calls Move only in the Walk state.
 * BeBomb, which Explosion calls through IBeBomb, lowers the boss HP kept in GameManager. When that
 * HP reaches zero, the body is thrown diagonally away from the blast and RotateSelf spins it until
 * it falls to y -5, then calls GameWin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour, IBeBomb
{
    public float speed = 10;
    public Rigidbody2D rb;
    public Collider2D coll;
    /// <summary>
    /// Phase lengths are in seconds; Random.Range with float arguments can return either bound.
    /// </summary>
    public float walkMaxTime = 10;
    public float walkMinTime = 2;
    public float restMaxTime = 5;
    public float restMinTime = 2;
    public float bombForce;
    public float rotateSpeed;
    /// <summary>
    /// These timers count the seconds spent in the current phase and are reset to 0 when that phase
    /// ends.
    /// </summary>
    public float restTimer;
    public float walkTimer;
    /// <summary>
    /// Each flag becomes true once the current phase has drawn its length. Each state clears the
    /// other state's flag, so the next time a phase starts it draws a fresh length.
    /// </summary>
    public bool isCountRestTime;
    public bool isCountWalkTime;
    private float walkTime;
    private float restTime;
    private Vector3 targetPos;
    private Vector3 leftPos;
    private Vector3 rightPos;
    private Animator anim;

    public BossState state;
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<Collider2D>();
        anim = GetComponent<Animator>();
        state = BossState.Rest;
        leftPos = transform.position;
        rightPos = transform.position;

        // leftPos is 5 units toward +x and rightPos is 3 units toward -x. A boss starting at x 0
        // patrols between x 5 and x -3, heading first to x 5.
        leftPos.x += 5;
        rightPos.x -= 3f;
        targetPos = leftPos;
    }

    private void Update()
    {
        switch (state)
        {
            case BossState.Walk:
                isCountRestTime = false;
                anim.SetBool("Walk", true);
                anim.SetBool("Idle", false);
                if (!isCountWalkTime)
                {
                    walkTime = Random.Range(walkMinTime, walkMaxTime);
                    isCountWalkTime = true;
                }
                walkTimer += Time.deltaTime;
                // If walkTime is drawn as 4.2, the boss switches to Rest after about 4.2 s of
                // walking. Move still runs on that last frame.
                if (walkTimer >= walkTime)
                {
                    walkTimer = 0;
                    walkTime = 0;
                    state = BossState.Rest;
                }
                Move();
                break;
            case BossState.Rest:
                isCountWalkTime = false;
                anim.SetBool("Walk", false);
                anim.SetBool("Idle",true);
                if (!isCountRestTime)
                {
                    restTime = Random.Range(restMinTime, restMaxTime);
                    isCountRestTime = true;
                }
                restTimer += Time.deltaTime;
                if (restTimer >= restTime)
                {
                    restTimer = 0;
                    restTime = 0;
                    state = BossState.Walk;
                }
                break;
        }
    }

    public void Move()
    {
        // The direction is normalised, so speed is in units per second whatever the distance to
        // the target.
        Vector3 dir = (targetPos - transform.position).normalized;
        transform.Translate(dir * speed * Time.deltaTime);

        // When the boss comes within 0.1 units of the target, it swaps to the other endpoint.
        // targetPos is always assigned straight from leftPos or rightPos, so one of the two
        // comparisons matches.
        if (Vector3.Distance(transform.position, targetPos) <= 0.1f)
        {
            if (targetPos == leftPos)
            {
                targetPos = rightPos;
                // An x scale of -1 mirrors the sprite while the boss heads toward rightPos, which
                // lies on the -x side.
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else if (targetPos == rightPos)
            {
                targetPos = leftPos;
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    public void BeBomb(Vector3 pos)
    {
        Debug.Log(10);
        anim.SetTrigger("BeBomb");
        // Each hit removes one HP. The death branch runs on any hit that leaves bossHP at or below
        // zero.
        MonoSingleton<GameManager>.GetInstance().bossHP--;
        if (MonoSingleton<GameManager>.GetInstance().bossHP<=0)
        {
            Quaternion tiltLeft = Quaternion.Euler(0, 0, 45);
            Quaternion tiltRight = Quaternion.Euler(0, 0, -45);
            Vector3 force=new Vector3();
            // A blast on the boss's right gives Euler z +45 times up, which is about (-0.71,
            // 0.71), so the body is pushed up and away to the left. A blast on the left mirrors
            // this.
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
        }
    }

    /// <summary>
    /// RotateSelf first disables the collider so the body takes no more hits, and sets BossIsDie,
    /// which makes every Enemy switch to Run. It then spins the boss each frame until y is at or
    /// below -5 and calls GameWin, which acts only once because of isOver.
    /// </summary>
    public IEnumerator RotateSelf()
    {
        coll.enabled = false;
        MonoSingleton<GameManager>.GetInstance().BossIsDie = true;
        while (true)
        {
            transform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);
            if (transform.position.y<=-5)
            {
                MonoSingleton<GameManager>.GetInstance().GameWin();
                yield break;
            }
            yield return 0;
        }
    }
}
