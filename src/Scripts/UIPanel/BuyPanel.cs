/*
 * Menu panel whose like button grants a one-time bonus. The first press sets MainManager.playerHp
 * to 15, marks isBuyed and plays the click animation; later presses only show the hint text. The
 * close button hides the panel through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPanel : BasePanel
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        GetControl<Button>("btn_DianZan").onClick.AddListener(()=> {
            if (MonoSingleton<MainManager>.GetInstance().isBuyed)
            {
                GetControl<Text>("txt_提示").enabled = true;
            }
            else
            {
                AddMoney();
                anim.SetBool("isClick", true);
            }
        });

        GetControl<Button>("btn_Close").onClick.AddListener(() => {
            SingletonBase<UIManager>.GetInstance().HidePanel("BuyPanel");
        });
    }

    public void AddMoney()
    {
        if (!MonoSingleton<MainManager>.GetInstance().isBuyed)
        {
            // GameManager.Init copies playerHp into maxHP, so the bonus applies to the next game
            // started.
            MonoSingleton<MainManager>.GetInstance().playerHp = 15;
            MonoSingleton<MainManager>.GetInstance().isBuyed = true;
        }
    }

    public override void HideMe()
    {
        base.HideMe();
    }
}
