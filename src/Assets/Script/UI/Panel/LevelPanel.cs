/*
 * Difficulty picker: the four level buttons pass the GameLevel values in declared order to
 * MainManager.SelectLevel, and the close button hides this panel through UIManager by its
 * registered name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        //加入监听
        GetControl<Button>("btn_level1").onClick.AddListener
            (
                    ()=> {
                        // The panel is not hidden here; whatever SelectLevel does next decides
                        // what happens to it.
                        MonoSingleton<MainManager>.GetInstance().SelectLevel(GameLevel.简单);
                    }
            );

        GetControl<Button>("btn_level2").onClick.AddListener
            (
                    () => {
                        MonoSingleton<MainManager>.GetInstance().SelectLevel(GameLevel.普通);
                    }
            );

        GetControl<Button>("btn_level3").onClick.AddListener
            (
                    () => {
                        MonoSingleton<MainManager>.GetInstance().SelectLevel(GameLevel.困难);
                    }
            );

        GetControl<Button>("btn_level4").onClick.AddListener
            (
                    () => {
                        MonoSingleton<MainManager>.GetInstance().SelectLevel(GameLevel.地狱);
                    }
            );

        GetControl<Button>("btn_Close").onClick.AddListener
            (
                    () => {
                        // The name must match the one MainPanel passes to ShowPanel, "LevelPanel",
                        // for UIManager to find this panel.
                        SingletonBase<UIManager>.GetInstance().HidePanel("LevelPanel");
                    }
            );
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void ShowMe()
    {
        base.ShowMe();
    }

    public override void HideMe()
    {
        
        base.HideMe();
    }
}
