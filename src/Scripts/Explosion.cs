/*
 * Runs a pooled blast. OnSpawn runs Init, which plays the sound, zeroes both timers and enables
 * the trigger. While the trigger is on, anything tagged Enemy that enters it gets BeBomb with the
 * blast position, and GamePanel refreshes. After bombTime seconds the trigger turns off, and after
 * destroyTime seconds the object goes back to the "Explosion" pool.
 */
using UnityEngine;

public class Explosion : MonoBehaviour, IReusable
{
    Collider2D coll;
    public float destroyTime;
    private float destroyTimer;
    public float bombTime;
    private float bombTimer;
    private void Awake()
    {
        coll = GetComponent<Collider2D>();
    }

    public void Init()
    {
        SingletonBase<AudioMgr>.GetInstance().PlaySound("炸弹爆炸",false);
        destroyTimer = 0;
        bombTimer = 0;
        coll.enabled = true;
    }
    // Update is called once per frame
    void Update()
    {
        //本体销毁
        destroyTimer += Time.deltaTime;
        if (destroyTimer>=destroyTime)
        {
            DestroySelf();
        }
        //爆炸碰撞
        bombTimer += Time.deltaTime;
        if (bombTimer>=bombTime)
        {
            // Only Init turns the collider back on, so after bombTime the blast stays harmless
            // until it is reused.
            coll.enabled = false;
            bombTimer = 0;
        }
    }

    public void OnSpawn()
    {
        Init();
    }

    public void OnUnSpawn()
    {
        
    }

    public void DestroySelf()
    {
       MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool("Explosion", gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag=="Enemy")
        {
            // The collider's object must carry a component that implements IBeBomb, as Enemy and
            // Boss do.
            collision.GetComponent<IBeBomb>().BeBomb(transform.position);
            SingletonBase<UIManager>.GetInstance().GetPanel<GamePanel>("GamePanel").UpdateUI();
        }
    }
}
