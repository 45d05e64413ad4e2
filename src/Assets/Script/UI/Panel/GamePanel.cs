/*
 * In-game HUD that mirrors GameManager state. Start wires the pause button, caches the health bar
 * images and texts, shows the difficulty name, hides the shot gauge, then calls UpdateUI. UpdateUI
 * reads player and boss HP and the SpawnManager enemy counts each time it is called, and it is
 * also where game over is triggered.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : BasePanel
{
    public GameObject shotPanel;

    //玩家HP
    public Image img_value_Player;
    //BossHP
    public Image img_value_Boss;
    public Text txt_PlayerHelth;
    public Text txt_BossHelth;
    private Animator anim;

    private Connon connon;

    void Start()
    {
        GetControl<Button>("btn_Pause").onClick.AddListener(() =>
        {
            //打开暂停菜单
            SingletonBase<UIManager>.GetInstance().ShowPanel<PausePanel>("PausePanel", E_UI_Layer.Mid);
        });

        anim = GetComponent<Animator>();

        img_value_Player = transform.Find("PlayerHeathBar/Value").GetComponent<Image>();
        img_value_Boss = transform.Find("BossHeathBar/Value").GetComponent<Image>();
        txt_PlayerHelth = transform.Find("PlayerHeathBar/Text").GetComponent<Text>();
        txt_BossHelth =  transform.Find("BossHeathBar/Text").GetComponent<Text>();

        // Time.timeScale is global and survives scene loads, so this undoes a 0 left by a pause,
        // lose or win panel when the level is reloaded.
        Time.timeScale = 1;
        GetControl<Text>("txt_level").text = MonoSingleton<GameManager>.GetInstance().level.ToString();

        shotPanel = transform.Find("ShotPanel").gameObject;
        transform.Find("LevelAnimText").GetComponentInChildren<Text>().text = MonoSingleton<GameManager>.GetInstance().level.ToString() + "难度";

        // Must follow the lookup of shotPanel above, which it dereferences.
        HideShotPanel();

        //更新UI
        UpdateUI();
    }


    void Update()
    {

    }

    //播放受伤动画
    public void PlayHurtAnim()
    {
        anim.SetTrigger("Hurt");
    }

    /// <summary>
    /// Shows the first Image under shotPanel with value as its fill fraction; HideShotPanel only
    /// disables that Image, so the next call here shows it again.
    /// </summary>
    public void ViewShotPanel(float value)
    {
        shotPanel.GetComponentInChildren<Image>().enabled = true;
        shotPanel.GetComponentInChildren<Image>().fillAmount = value;
    }

    public void HideShotPanel()
    {
        shotPanel.GetComponentInChildren<Image>().enabled = false;
    }

    //更新UI
    public void UpdateUI()
    {
        //更新血量
        float playerValue = MonoSingleton<GameManager>.GetInstance().hp / MonoSingleton<GameManager>.GetInstance().maxHP;
        img_value_Player.fillAmount = playerValue;
        txt_PlayerHelth.text = MonoSingleton<GameManager>.GetInstance().hp.ToString()   + "/" + MonoSingleton<GameManager>.GetInstance().maxHP.ToString();

        //更新Boss的血量
        float bossValue = MonoSingleton<GameManager>.GetInstance().bossHP / MonoSingleton<GameManager>.GetInstance().bossMaxHP;
        img_value_Boss.fillAmount = bossValue;

        txt_BossHelth.text = MonoSingleton<GameManager>.GetInstance().bossHP.ToString() + "/" + MonoSingleton<GameManager>.GetInstance().bossMaxHP.ToString();

        //血量为0时游戏结束
        if (MonoSingleton<GameManager>.GetInstance().hp <= 0)
        {
            // Game over is only checked here, so code that lowers hp must call UpdateUI for it to
            // fire.
            MonoSingleton<GameManager>.GetInstance().GameOver();
        }

        //更新UI
        GetControl<Text>("txt_level").text = MonoSingleton<GameManager>.GetInstance().level.ToString();
        GetControl<Text>("txt_EnemyNum").text = MonoSingleton<SpawnManager>.GetInstance().currentEnemyNum.ToString() + "/" + MonoSingleton<SpawnManager>.GetInstance().enemyMaxNum.ToString();


    }

    public override void ShowMe()
    {
        base.ShowMe();

        // Cached again so the bars are set whenever the panel is shown, whether or not Start has
        // run yet.
        img_value_Player = transform.Find("PlayerHeathBar/Value").GetComponent<Image>();
        img_value_Boss = transform.Find("BossHeathBar/Value").GetComponent<Image>();
    }

}
