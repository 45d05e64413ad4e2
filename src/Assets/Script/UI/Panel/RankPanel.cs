/*
 * Leaderboard: Start loads the rankGrid prefab from Resources, finds the Rank/control_Rank
 * container and fills it with one row per SaveManager.Datas entry showing name, score, game time
 * and level. Clear deletes the saved data and destroys the rows shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : BasePanel
{
    private Transform control_Rank;
    public GameObject rankGrid;
    // Start is called before the first frame update
    void Start()
    {
        // Must load before UpdateRankDatas runs at the end of Start, which instantiates it.
        rankGrid = Resources.Load<GameObject>("UI/rankGrid");
        control_Rank = transform.Find("Rank").Find("control_Rank");
        GetControl<Button>("btn_Back").onClick.AddListener(()=> {
            SingletonBase<UIManager>.GetInstance().HidePanel("RankPanel");
        });

        GetControl<Button>("btn_Clear").onClick.AddListener(()=> {
            SingletonBase<SaveManager>.GetInstance().DeleteData();
            // Destroy is deferred to the end of the frame, so childCount stays the same during
            // this loop and every row is removed.
            for (int i = 0; i < control_Rank.childCount; i++)
            {
                Destroy(control_Rank.GetChild(i).gameObject);
            }
        });

        UpdateRankDatas();
    }

    /// <summary>
    /// Only appends rows; calling it again without clearing control_Rank lists each entry twice.
    /// </summary>
    public void UpdateRankDatas()
    {
        //创建多个对象
        for (int i = 0; i < SingletonBase<SaveManager>.GetInstance().Datas.Count; i++)
        {
            GameObject newRank = GameObject.Instantiate(rankGrid, control_Rank);
            //更新信息
            newRank.transform.Find("Name").GetComponent<Text>().text  = SingletonBase<SaveManager>.GetInstance().Datas[i].name;
            newRank.transform.Find("Score").GetComponent<Text>().text = SingletonBase<SaveManager>.GetInstance().Datas[i].score.ToString();
            newRank.transform.Find("Time").GetComponent<Text>().text  = SingletonBase<SaveManager>.GetInstance().Datas[i].gameTime.ToString();
            newRank.transform.Find("Level").GetComponent<Text>().text = SingletonBase<SaveManager>.GetInstance().Datas[i].level.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void ShowMe()
    {
        base.ShowMe();
    }
}
