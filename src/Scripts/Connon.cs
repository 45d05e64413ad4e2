/*
 * Runs the player's cannon. Each frame, until GameManager reports the game over, it turns the gun
 * toward the mouse within ±maxAngle, then handles charging, firing and cooldown. Holding the left
 * button builds force at forceSpeed per second up to maxForce and shows the fill on GamePanel.
 * Releasing takes a Bullet from the pool at shotPos, launches it along the gun's right axis with
 * the charged force, and adds to GameManager.shotNum, which lowers the score.
 */
using UnityEngine;

public class Connon : MonoBehaviour
{

    public float forceSpeed = 100f;
    public float maxForce = 1500f;
    float force;
    Vector3 mousePos;
    public Transform shotPos;
    public Transform gun;
    private bool isCanShot = true;
    public float coolingTime = 1f;

    Animator anim;
    Animator gunAnim;
    public float maxAngle;
    public float coolingTimer;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // gunAnim is the Animator on a named child under Gun, and it plays the barrel's own Shot
        // trigger.
        gunAnim = transform.Find("Gun/炮管").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (MonoSingleton<GameManager>.GetInstance().isOver)
        {
            return;
        }
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        var dir = mousePos - gun.transform.position;
        float angle = 90 - Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
        // The aim angle is the one Bullet.Init uses. It is clamped, so for example with maxAngle
        // 60 a mouse at 80 degrees leaves the gun at 60.
        gun.transform.eulerAngles = new Vector3(0, 0, Mathf.Clamp(angle, -maxAngle, maxAngle));

        Shot();
        Cooling();
    }

    public void Shot()
    {
        // While cooling, every input is ignored: nothing charges and a release fires nothing.
        if (!isCanShot)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            SingletonBase<AudioMgr>.GetInstance().PlaySound("开炮！！", false);
            anim.SetTrigger("Shout");
        }
        if (Input.GetMouseButton(0))
        {
            // With the defaults, 100 force per second takes 15 s to reach the 1500 cap.
            force += Time.deltaTime * forceSpeed;
            if (force >= maxForce)
            {
                force = maxForce;
            }
            //显示炮弹蓄力到面板
            var showForce = force / maxForce;
            // The panel gets a fraction from 0 to 1; for example, force 750 of 1500 shows 0.5.
            SingletonBase<UIManager>.GetInstance().GetPanel<GamePanel>("GamePanel").ViewShotPanel(showForce);
        }
        if (Input.GetMouseButtonUp(0))
        {
            MonoSingleton<GameManager>.GetInstance().shotNum++;
            Debug.Log(MonoSingleton<GameManager>.GetInstance().shotNum);
            anim.SetTrigger("Shot");
            gunAnim.SetTrigger("Shot");
            GameObject obj = MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("Bullet", shotPos.position);
            obj.GetComponent<Bullet>().Init(gun.transform.right, force);
            // Force is cleared after each shot so the next charge starts from zero.
            force = 0;
            SingletonBase<UIManager>.GetInstance().GetPanel<GamePanel>("GamePanel").HideShotPanel();
            isCanShot = false;
            SingletonBase<AudioMgr>.GetInstance().PlaySound("爆炸", false);
        }
    }

    public void Cooling()
    {
        // coolingTimer runs every frame whether or not a shot is pending and wraps every
        // coolingTime seconds. So the wait after a shot lasts from just over 0 up to coolingTime,
        // depending on where the timer stood.
        coolingTimer += Time.deltaTime;
        if (coolingTimer>=coolingTime)
        {
            isCanShot = true;
            coolingTimer = 0;
        }
    }

    
}
