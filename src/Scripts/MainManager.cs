/*
 * Holds the menu scene's difficulty settings that GameManager and SpawnManager read in GameScene.
 * SelectLevel fills boss HP, enemy accuracy, the enemy cap and both spawn delays from the chosen
 * GameLevel. It then records the level, hides the menu panels and loads GameScene. playerHp is not
 * set here; BuyPanel can set it to 15. Start restores normal time scale, shows MainPanel and loads
 * the rank data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainManager : MonoSingleton<MainManager>
{
    [Header("难度相关")]
    public float playerHp;
    public float bossMaxHP;
    public GameLevel level;
    public int enemyAccuracy;
    public int enemyMaxNum;
    public float spawnGroundDelayTime;
    public float spawnUPDelayTime;
    public bool isBuyed;
    private void Start()
    {
        Time.timeScale = 1;
        SingletonBase<UIManager>.GetInstance().ShowPanel<MainPanel>("MainPanel",E_UI_Layer.Bot);
        SingletonBase<SaveManager>.GetInstance().InitDatas();
    }
    private void Update()
    {
        
    }

    public void SelectLevel(GameLevel level)
    {
        // Each step up in level raises boss HP, accuracy and the enemy cap and shortens both
        // delays. The lowest level gives 3 HP, 20 accuracy, 5 enemies and 10 s / 8 s delays; the
        // highest gives 15, 35, 15 and 4.5 s / 2.5 s.
        switch (level)
        {
            case GameLevel.简单:
                bossMaxHP = 3;
                enemyAccuracy = 20;
                enemyMaxNum = 5;
                spawnGroundDelayTime = 10;
                spawnUPDelayTime = 8;
                break;
            case GameLevel.普通:
                bossMaxHP = 5;
                enemyAccuracy = 25;
                enemyMaxNum = 7;
                spawnGroundDelayTime = 8;
                spawnUPDelayTime = 6;
                break;
            case GameLevel.困难:
                bossMaxHP = 10;
                enemyAccuracy = 30;
                enemyMaxNum = 10;
                spawnGroundDelayTime = 6;
                spawnUPDelayTime = 4;
                break;
            case GameLevel.地狱:
                bossMaxHP = 15;
                enemyAccuracy = 35;
                enemyMaxNum = 15;
                spawnGroundDelayTime = 4.5f;
                spawnUPDelayTime = 2.5f;
                break;

        }
        this.level = level;
        SingletonBase<UIManager>.GetInstance().HidePanel("LevelPanel");
        SingletonBase<UIManager>.GetInstance().HidePanel("MainPanel");
        // Settings must be set before this load, since the game scene's managers read them in
        // their Start.
        SceneManager.LoadScene("GameScene");
    }
}
