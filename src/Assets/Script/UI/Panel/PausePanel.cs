/*
 * Pause menu: showing it sets Time.timeScale to 0 and hiding it sets it back to 1, so closing
 * resumes play. Quit hides GamePanel and this panel before loading MainScene; restart hides this
 * panel, then reloads the active scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PausePanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Quit").onClick.AddListener(()=> {
            SingletonBase<UIManager>.GetInstance().HidePanel("GamePanel");
            SingletonBase<UIManager>.GetInstance().HidePanel("PausePanel");

            //切换回主场景
            SceneManager.LoadScene("MainScene");

        });

        GetControl<Button>("btn_ReStart").onClick.AddListener(() =>
        {
            // GamePanel.Start also sets timeScale to 1, so the reloaded level runs.
            SingletonBase<UIManager>.GetInstance().HidePanel("PausePanel");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });

        GetControl<Button>("btn_Close").onClick.AddListener(()=> {
            SingletonBase<UIManager>.GetInstance().HidePanel("PausePanel");
        });
    }

    public override void ShowMe()
    {
        base.ShowMe();
        Time.timeScale = 0;
    }
    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1;
    }
}
