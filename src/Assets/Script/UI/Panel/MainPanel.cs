/*
 * Main menu: each button either opens another panel on the Mid UI layer through UIManager
 * (difficulty, rank, setting, teaching, buy) or leaves the game, by quitting the application or
 * opening a web page.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : BasePanel
{

    // Start is called before the first frame update
    void Start()
    {
        //开始监听按钮点击
        GetControl<Button>("btn_Start").onClick.AddListener(()=> {
            //创建难度面板
            SingletonBase<UIManager>.GetInstance().ShowPanel<LevelPanel>("LevelPanel",E_UI_Layer.Mid);
        });

        GetControl<Button>("btn_Rank").onClick.AddListener(()=> {
            //查看排行榜
            SingletonBase<UIManager>.GetInstance().ShowPanel<RankPanel>("RankPanel",E_UI_Layer.Mid);
        });

        GetControl<Button>("btn_Setting").onClick.AddListener(()=> {
            //打开设置面板
            SingletonBase<UIManager>.GetInstance().ShowPanel<SettingPanel>("SettingPanel", E_UI_Layer.Mid);
        });

        // Ignored while running in the Unity editor, so this only takes effect in a build.
        GetControl<Button>("btn_Quit").onClick.AddListener(()=> {
            //退出游戏
            Application.Quit();
        });

        // Opens the page outside the game; the game itself keeps running.
        GetControl<Button>("btn_Go").onClick.AddListener(()=> {
            //跳转到UP主页
            Application.OpenURL("https://creator.example/space");
        });

        GetControl<Button>("btn_Teach").onClick.AddListener(() => {
            //跳到教学界面
            SingletonBase<UIManager>.GetInstance().ShowPanel<TeachPanel>("TeachPanel", E_UI_Layer.Mid);
        });

        GetControl<Button>("btn_Buy").onClick.AddListener(() => {
            //打开购买界面
            SingletonBase<UIManager>.GetInstance().ShowPanel<BuyPanel>("BuyPanel", E_UI_Layer.Mid);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Both overrides only call BasePanel, so show and hide behave as in the base class.
    /// </summary>
    public override void ShowMe()
    {
        base.ShowMe();
    }

    public override void HideMe()
    {
        base.HideMe();
    }
}
