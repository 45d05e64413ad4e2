/*
 * Victory screen: Start wires the buttons and writes the finished level, score and time from
 * GameManager, truncated to whole numbers. Showing the panel freezes time and hiding it resumes.
 * Save opens SavePanel on top, Quit returns to MainScene, restart reloads the current scene, and
 * next level raises the difficulty before reloading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class WinPanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Save").onClick.AddListener(()=> {
            SingletonBase<UIManager>.GetInstance().ShowPanel<SavePanel>("SavePanel",E_UI_Layer.Mid);
        });

        GetControl<Button>("btn_Quit").onClick.AddListener(() =>
        {
            SingletonBase<UIManager>.GetInstance().HidePanel("GamePanel");
            SingletonBase<UIManager>.GetInstance().HidePanel("WinPanel");

            //切换回主场景
            SceneManager.LoadScene("MainScene");

        });

        GetControl<Button>("btn_ReStart").onClick.AddListener(() =>
        {
            SingletonBase<UIManager>.GetInstance().HidePanel("WinPanel");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });
        GetControl<Button>("btn_NextLevel").onClick.AddListener(() =>
        {
            // At the last difficulty the button only changes its caption and the panel stays open.
            if(MonoSingleton<GameManager>.GetInstance().level == GameLevel.地狱)
            {
                GetControl<Button>("btn_NextLevel").GetComponentInChildren<Text>().text = "当前是最高难度";
                return;
            }
            
            SingletonBase<UIManager>.GetInstance().HidePanel("WinPanel");
            //选择下一等级的难度
            MonoSingleton<MainManager>.GetInstance().SelectLevel(MonoSingleton<GameManager>.GetInstance().level+1);

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });
        GetControl<Text>("txt_Level").text = MonoSingleton<GameManager>.GetInstance().level.ToString();
        // The cast truncates toward zero, so a score of 12.9 shows as 12.
        GetControl<Text>("txt_Score").text = ((int)MonoSingleton<GameManager>.GetInstance().gameScore).ToString();
        GetControl<Text>("txt_Time").text  = ((int)MonoSingleton<GameManager>.GetInstance().gameTime).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void ShowMe()
    {
        base.ShowMe();
        //胜利时暂停游戏
        Time.timeScale = 0;
    }
    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1;
    }
}
