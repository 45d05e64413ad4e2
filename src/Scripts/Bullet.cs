/*
 * Runs the pooled shell fired by Connon. Init pushes the shell along the aim direction, points its
 * nose that way and picks a turn rate; Update then eases the nose toward straight down (z -90) as
 * the shell flies. The shell goes back to the "Bullet" pool on touching a Ground or Wall tag,
 * placing a pooled Explosion where it hit, or once destroyTimer reaches destroyTime. OnSpawn and
 * OnUnSpawn are the pool hooks that switch the collider and reset state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour, IReusable
{
    public Rigidbody2D rb;
    Collider2D coll;
    public float rotateSpeed;
    public float destroyTimer;
    public float destroyTime;
    private bool isDestroy;

    public void Init(Vector2 dir, float force)
    {
        coll.enabled = true;
        rb.AddForce(dir * force);
        // 90 minus atan2(x, y) gives the angle from +x. For example, dir (1, 1) gives 90 - 45 = 45
        // degrees.
        float angle = 90 - Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
        transform.eulerAngles = new Vector3(0, 0, angle);
        // Higher force and angle make the turn slower. Force 1000 at 45 degrees gives 1.5 - 1.0 -
        // 0.045 = 0.455.
        rotateSpeed = 1.5f - force * 0.001f - angle * 0.001f;
    }
    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<Collider2D>();
    }
    // Update is called once per frame
    void Update()
    {
        // Slerp moves the rotation a fraction rotateSpeed * deltaTime of the way toward -90 each
        // frame, so the turn eases out.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, -90), rotateSpeed * Time.deltaTime);
        destroyTimer += Time.deltaTime;
        if (destroyTimer>=destroyTime)
        {
            MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Bullet", gameObject);
        }
    }

    public void OnSpawn()
    {
        coll.enabled = true;
        isDestroy = false;
    }

    public void OnUnSpawn()
    {
        destroyTimer = 0;
        coll.enabled = false;
    }

    public IEnumerator RotateSelf()
    {
        while (transform.eulerAngles.z >= -90)
        {
            transform.Rotate(Vector3.forward * -rotateSpeed * Time.deltaTime);
            yield return 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // isDestroy stops a second trigger in the same pooled life from returning the shell and
        // spawning another explosion. OnSpawn clears it.
        if (isDestroy)
        {
            return;
        }
        if (collision.gameObject.tag=="Ground"|| collision.gameObject.tag=="Wall")
        {
           DestroySelf();
        }
    }

    public void DestroySelf()
    {
        MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Bullet", gameObject);
        MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("Explosion",transform.position);
        isDestroy = true;
    }
}
