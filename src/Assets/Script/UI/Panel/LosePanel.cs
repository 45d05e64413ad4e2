/*
 * Defeat screen: showing it freezes the game with Time.timeScale 0 and hiding it restores 1. Quit
 * hides GamePanel and this panel before loading MainScene; restart reloads the active scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LosePanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Quit").onClick.AddListener(() =>
        {
            SingletonBase<UIManager>.GetInstance().HidePanel("GamePanel");
            SingletonBase<UIManager>.GetInstance().HidePanel("LosePanel");

            //切换回主场景
            SceneManager.LoadScene("MainScene");

        });

        GetControl<Button>("btn_ReStart").onClick.AddListener(() =>
        {
            SingletonBase<UIManager>.GetInstance().HidePanel("LosePanel");
            // Reloading by build index restarts whichever level scene is active rather than a
            // fixed name.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
        //失败时暂停游戏
        Time.timeScale = 0;
    }
    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1;
    }
}
