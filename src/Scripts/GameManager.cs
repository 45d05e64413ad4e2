/*
 * Holds one match's state: difficulty copied from MainManager, player and boss HP, and score
 * counters that Connon, Enemy and Boss update. Start shows GamePanel and starts the music. It then
 * copies settings through Init before setting hp and bossHP from them, builds the pools, and
 * spawns one enemy of each kind. GameWin and GameOver act once each, guarded by isOver, which also
 * stops cannon input. Only GameWin computes the score.
 */
using UnityEngine;


public class GameManager : MonoSingleton<GameManager>
{
    public GameLevel level;
    public Connon connon;

    [Header("难度相关")]
    public float maxHP = 20;
    public float hp;
    public float bossMaxHP;
    public float bossHP;
    public int killEnemyNum;

    public bool BossIsDie;
    public bool isOver;

    [Header("分数计算相关")]
    public float shotNum;
    public float gameTime;
    public float gameScore;

    public int enemyAccuracy;
    public float spawnGroundDelayTime;
    public float spawnUPDelayTime;

    // Start is called before the first frame update
    void Start()
    {
        SingletonBase<UIManager>.GetInstance().ShowPanel<GamePanel>("GamePanel", E_UI_Layer.Mid);
        SingletonBase<AudioMgr>.GetInstance().PlayBKMusic("Motion Beat Music [MBM] - 战争前线 - War Frontier");
        // Init must run before hp and bossHP are set, because maxHP and bossMaxHP come from
        // MainManager there.
        Init();
        // The pools must exist before the two spawn calls below take enemies from them.
        SingletonBase<PoolManager>.GetInstance().Init();
        connon = FindObjectOfType<Connon>();
        hp = maxHP;
        bossHP = bossMaxHP;
        MonoSingleton<SpawnManager>.GetInstance().SpawnUPEnemy();
        MonoSingleton<SpawnManager>.GetInstance().SpawnGroundEnemy();
        UpdateUI();
    }

    public void UpdateUI()
    {
        Debug.Log("刷新UI");
        // The panel is refreshed only when GetPanel finds it.
        if (SingletonBase<UIManager>.GetInstance().GetPanel<GamePanel>("GamePanel"))
        {
            SingletonBase<UIManager>.GetInstance().GetPanel<GamePanel>("GamePanel").UpdateUI();
        }
    }

    public void CountScore()
    {
        float basicsScore=0;
        switch (level)
        {
            case GameLevel.简单:
                basicsScore = 1000;
                break;
            case GameLevel.普通:
                basicsScore = 2000;
                break;
            case GameLevel.困难:
                basicsScore = 3000;
                break;
            case GameLevel.地狱:
                basicsScore = 5000;
                break;
        }

        float tempShotScore = shotNum * 20;
        float tempHpScore = hp * 100;
        float killEnemyNumScore = killEnemyNum*20;
        // For example, base 2000 with 10 kills (200), 15 hp (1500), 30 shots (600) and 120 s of
        // play gives 2000 + 200 + 1500 - 600 - 120 = 2980.
        gameScore = basicsScore + killEnemyNumScore + tempHpScore - tempShotScore - gameTime;
    }

    public void Init()
    {
        maxHP = MonoSingleton<MainManager>.GetInstance().playerHp;
        bossMaxHP = MonoSingleton<MainManager>.GetInstance().bossMaxHP;
        enemyAccuracy = MonoSingleton<MainManager>.GetInstance().enemyAccuracy;
        level = MonoSingleton<MainManager>.GetInstance().level;
    }

    private void Update()
    {
        // The clock keeps running after isOver, so SaveRank records the time at the moment it is
        // called.
        gameTime += Time.deltaTime;
    }

    internal void GameWin()
    {
        if (!isOver)
        {
            CountScore();
            SingletonBase<UIManager>.GetInstance().ShowPanel<WinPanel>("WinPanel", E_UI_Layer.Mid);
            isOver = true;
        }
    }

    public void GameOver()
    {
        if (!isOver)
        {
            SingletonBase<UIManager>.GetInstance().ShowPanel<LosePanel>("LosePanel", E_UI_Layer.Mid);
            isOver = true;
        }
    }

    public void SaveRank(string name)
    {
        // Time and score are truncated to whole numbers before saving, and the level is stored as
        // its enum name.
        SingletonBase<SaveManager>.GetInstance().SaveNewData(name, (int)gameTime, (int)gameScore,level.ToString());
        SingletonBase<SaveManager>.GetInstance().LoadDataToRank();
    }
}
