/*
 * Unit tests that run the game's own classes in-process on two scenes read from text files,
 * stepping frames with Engine.Frame. UIManager is one singleton for the whole class, so Load hides
 * every panel under the Canvas before switching scene. Battle goes from the menu into the first
 * level and returns the GameManager, and each test then sets fields directly and checks results.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

//the rules the game rests on, in this process: the real scenes, prefabs and classes, panels hidden between tests
public class RuleTests
{
    static RuleTests()
    {
        // Runs once before any test, pointing saves at a fresh temp folder and registering both
        // scenes by name.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Start.Data());
        foreach (string scene in new[] { "MainScene", "GameScene" })
        {
            SceneManager.AddScene(scene, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, scene + ".txt")));
        }
    }

    static UIManager UI
    {
        get { return SingletonBase<UIManager>.GetInstance(); }
    }

    static void Load(string scene)
    {
        // Includes inactive panels; with no Canvas yet there is nothing to hide.
        foreach (BasePanel panel in GameObject.Find("Canvas") ? GameObject.Find("Canvas").GetComponentsInChildren<BasePanel>(true) : new BasePanel[0])
        {
            UI.HidePanel(panel.name);
        }
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    static GameManager Battle()
    {
        Load("MainScene");
        MonoSingleton<MainManager>.GetInstance().SelectLevel(GameLevel.简单);
        Engine.Frame();
        Engine.Frame();
        return MonoSingleton<GameManager>.GetInstance();
    }

    [Theory]
    [InlineData(GameLevel.简单, 3, 20, 5, 10, 8)]
    [InlineData(GameLevel.普通, 5, 25, 7, 8, 6)]
    [InlineData(GameLevel.困难, 10, 30, 10, 6, 4)]
    [InlineData(GameLevel.地狱, 15, 35, 15, 4.5f, 2.5f)]
    public void SelectLevelSetsTheLevelsNumbers(GameLevel level, float bossMaxHP, int accuracy, int maxNum, float groundDelay, float upDelay)
    {
        Load("MainScene");
        MainManager main = MonoSingleton<MainManager>.GetInstance();
        main.SelectLevel(level);
        // One tuple compare checks all six values; selecting a level also closes MainPanel.
        Assert.Equal((level, bossMaxHP, accuracy, maxNum, groundDelay, upDelay), (main.level, main.bossMaxHP, main.enemyAccuracy, main.enemyMaxNum, main.spawnGroundDelayTime, main.spawnUPDelayTime));
        Assert.Null(UI.GetPanel<MainPanel>("MainPanel"));
    }

    [Theory]
    [InlineData(GameLevel.简单, 1510)]
    [InlineData(GameLevel.普通, 2510)]
    [InlineData(GameLevel.困难, 3510)]
    [InlineData(GameLevel.地狱, 5510)]
    public void CountScoreByLevelKillsHpShotsAndTime(GameLevel level, float score)
    {
        GameObject obj = new GameObject("GameManager");
        obj.SetActive(false);
        GameManager game = obj.AddComponent<GameManager>();
        (game.level, game.killEnemyNum, game.hp, game.shotNum, game.gameTime) = (level, 3, 5, 2, 10);
        game.CountScore();
        Assert.Equal(score, game.gameScore);
    }

    [Fact]
    public void SaveManagerKeepsTheBestTenInTheFile()
    {
        SaveManager save = SingletonBase<SaveManager>.GetInstance();
        save.DeleteData();
        for (int score = 1; score <= 11; score++)
        {
            // Scores 10 to 110 are saved and reloaded eleven times; InitDatas keeps ten, best
            // first, so 110 leads and the lowest, 10, is dropped, leaving 20 last.
            save.SaveNewData("p" + score, score, score * 10, "简单");
            save.LoadDataToRank();
        }
        save.InitDatas();
        Assert.Equal(10, save.Datas.Count);
        Assert.Equal(("p11", 110, "简单"), (save.Datas[0].name, save.Datas[0].score, save.Datas[0].level));
        Assert.Equal(20, save.Datas[9].score);
        save.DeleteData();
        save.InitDatas();
        Assert.Empty(save.Datas);
    }

    [Fact]
    public void AnEnemysShotHitsByItsAccuracy()
    {
        GameManager game = Battle();
        Enemy enemy = MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("Enemy", new Vector3(0, -3.5f, 0)).GetComponent<Enemy>();
        // A shot at accuracy 100 costs one HP, 10 to 9; one at accuracy -1 costs none.
        enemy.accuracy = 100;
        enemy.Shot();
        Assert.Equal(9, game.hp);
        enemy.accuracy = -1;
        enemy.Shot();
        Assert.Equal(9, game.hp);
    }

    [Fact]
    public void ThePoolHandsBackAReturnedObject()
    {
        Battle();
        ObjectPool pool = MonoSingleton<ObjectPool>.GetInstance();
        GameObject bullet = pool.GetObjectFromPool("Bullet", Vector3.zero);
        pool.ReturnObjectToPool("Bullet", bullet);
        Assert.False(bullet.activeSelf);
        // The returned bullet is the first inactive one found, so it comes back; while it is
        // active the next call gets another.
        Assert.Same(bullet, pool.GetObjectFromPool("Bullet", Vector3.zero));
        Assert.NotSame(bullet, pool.GetObjectFromPool("Bullet", Vector3.zero));
    }

    [Fact]
    public void UIManagerShowsOnePanelFindsAndHidesIt()
    {
        Load("MainScene");
        UI.ShowPanel<TeachPanel>("TeachPanel", E_UI_Layer.Mid);
        TeachPanel teach = UI.GetPanel<TeachPanel>("TeachPanel");
        UI.ShowPanel<TeachPanel>("TeachPanel", E_UI_Layer.Mid);
        // A second ShowPanel only calls ShowMe again, leaving one instance under Canvas/Mid; a
        // second HidePanel does nothing.
        Assert.Single(GameObject.Find("Canvas/Mid").GetComponentsInChildren<TeachPanel>(true));
        UI.HidePanel("TeachPanel");
        UI.HidePanel("TeachPanel");
        Assert.Null(UI.GetPanel<TeachPanel>("TeachPanel"));
        Engine.Frame();
        // Destroy takes effect at the frame's end, after which the Unity object compares false.
        Assert.False(teach);
    }

    [Fact]
    public void UpdateUIEndsTheGameAtZeroHp()
    {
        GameManager game = Battle();
        game.hp = 1;
        UI.GetPanel<GamePanel>("GamePanel").UpdateUI();
        Assert.False(game.isOver);
        game.hp = 0;
        UI.GetPanel<GamePanel>("GamePanel").UpdateUI();
        Assert.True(game.isOver);
        Assert.NotNull(UI.GetPanel<LosePanel>("LosePanel"));
        // HP 1 keeps the game going; at 0 UpdateUI ends it, opens LosePanel and stops time.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SettingsReopenWithTheVolumesAndSetTheResolution()
    {
        Load("MainScene");
        UI.ShowPanel<SettingPanel>("SettingPanel", E_UI_Layer.Mid);
        Engine.Frame();
        GameObject.Find("Canvas/Mid/SettingPanel/Slider_ClipValue").GetComponent<Slider>().value = 0.25f;
        UI.HidePanel("SettingPanel");
        Engine.Frame();
        UI.ShowPanel<SettingPanel>("SettingPanel", E_UI_Layer.Mid);
        // The value survives though HidePanel destroyed the panel, so it is kept outside the panel
        // and restored when a new one is shown.
        Assert.Equal(0.25f, GameObject.Find("Canvas/Mid/SettingPanel/Slider_ClipValue").GetComponent<Slider>().value);
        UI.GetPanel<SettingPanel>("SettingPanel").SetResolution(ResolutionType.little);
        Assert.Equal((800, 480), (Screen.width, Screen.height));
        // Resolution goes back to mid because Screen state is shared with later tests.
        UI.GetPanel<SettingPanel>("SettingPanel").SetResolution(ResolutionType.mid);
    }
}
