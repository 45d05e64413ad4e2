/*
 * Spawns enemies from the pools at two child points: "Enemy_UP" at UpPos and "Enemy" at GroundPos.
 * Each point has its own repeating timer, and the delays and cap are copied from MainManager in
 * Init. currentEnemyNum rises in Enemy.OnSpawn and falls in Enemy.BeBomb.
 */
using UnityEngine;

public class SpawnManager : MonoSingleton<SpawnManager>
{
    public float spawnGroundDelayTime;
    public float spawnUPDelayTime;
    private float spawnGroundDelayTimer;
    private float spawnUPDelayTimer;
    public int enemyMaxNum;
    public int currentEnemyNum;
    Transform upPos;
    Transform groundPos;
    
    private void Start()
    {
        upPos = transform.Find("UpPos");
        groundPos = transform.Find("GroundPos");

        Init();
    }

    public void Init()
    {
        spawnGroundDelayTime = MonoSingleton<MainManager>.GetInstance().spawnGroundDelayTime;
        spawnUPDelayTime = MonoSingleton<MainManager>.GetInstance().spawnUPDelayTime;
        enemyMaxNum = MonoSingleton<MainManager>.GetInstance().enemyMaxNum;
    }
    /// <summary>
    /// 刷怪
    /// </summary>
    private void Update()
    {
        // At the cap both timers freeze rather than reset. For example, with cap 5 and 5 alive
        // nothing advances until a kill drops the count to 4.
        if (currentEnemyNum>=enemyMaxNum)
        {
            return;
        }
        spawnGroundDelayTimer += Time.deltaTime;
        // With a delay of 8 s, a ground enemy appears every 8 s of uncapped time, and the timer
        // restarts at 0 after each spawn.
        if (spawnGroundDelayTimer>= spawnGroundDelayTime)
        {
            SpawnGroundEnemy();
            spawnGroundDelayTimer = 0;
        }

        spawnUPDelayTimer += Time.deltaTime;
        if (spawnUPDelayTimer>= spawnUPDelayTime)
        {
            SpawnUPEnemy();
            spawnUPDelayTimer = 0;
        }
    }

    /// <summary>
    /// 生成地上的敌人
    /// </summary>
    public void SpawnGroundEnemy()
    {
        MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("Enemy",groundPos.position);
    }

    /// <summary>
    /// 生成在上方管子位置的敌人
    /// </summary>
    public void SpawnUPEnemy()
    {
        MonoSingleton<ObjectPool>.GetInstance().GetObjectFromPool("Enemy_UP",upPos.position);
    }

}
