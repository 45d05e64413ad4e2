/*
 * Keeps the leaderboard as a list of Data entries, stored as one JSON object per line in a file
 * under persistentDataPath. InitDatas, called from MainManager.Start, empties the list and reloads
 * it from the file. SaveNewData appends only in memory. LoadDataToRank sorts, prunes and rewrites
 * the file. GameManager.SaveRank calls these last two in order.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 单个存储的分数数据结构体
/// </summary>
[System.Serializable]
public class Data
{
    public string name= "无名";//游戏结束，玩家自己输入
    public int gameTime;
    public int score;
    public string level = "";
    public Data(string name,int gameTime,int score,string level)
    {
        this.name = name;
        this.gameTime = gameTime;
        this.score = score;
        this.level = level;
    }

    public override string ToString()
    {
        // Gives "name:score" for the log output in LoadDataToRank.
        return name+":"+score.ToString();
    }
}

/// <summary>
/// 分数存储管理器
/// </summary>
public class SaveManager : SingletonBase<SaveManager>
{
    /// <summary>
    /// 所有存储的数据，用于保存到文件中
    /// </summary>
    public List<Data> Datas = new List<Data>();
    /// <summary>
    /// 初始化文件
    /// </summary>
    public void InitDatas()//游戏开始调用
    {
        Debug.Log(Application.persistentDataPath);
        if (Datas!=null)
        {
            Datas.Clear();
        }

        Debug.Log("初始化排行榜数据");
        StreamReader streamReader;
        try
        {        
            // If the file cannot be opened, for example on first run, the exception is swallowed
            // and the list stays empty.
            streamReader = new StreamReader(Application.persistentDataPath + "byJson.json");

        }
        catch (System.Exception)
        {
            return;
        }
        string json;
        while ((json = streamReader.ReadLine()) != null)
        {
            // Each line is parsed on its own, matching the one-ToJson-per-line format
            // LoadDataToRank writes.
            Datas.Add(JsonUtility.FromJson<Data>(json));
        }
        streamReader.Close();
        SortData();
    }
    /// <summary>
    /// 保存新的数据到排行榜
    /// </summary>
    public void SaveNewData(string name, int gameTime, int score,string level)
    {
        Datas.Add(new Data(name, gameTime, score, level));
    }
    /// <summary>
    /// 跳转到排行榜，存储数据，只存储十个，超过十个就删除后面的
    /// </summary>
    public void LoadDataToRank()
    {
        SortData();
        // This StreamWriter constructor overwrites the file rather than appending.
        StreamWriter streamWriter = new StreamWriter(Application.persistentDataPath + "byJson.json");
        if (Datas.Count>10)
        {
            for (int i = 10; i <Datas.Count; i++)
            {
                Datas.RemoveAt(i);
            }
        }
        for (int i = 0; i < Datas.Count; i++)
        {
            streamWriter.WriteLine(JsonUtility.ToJson(Datas[i]));
            Debug.Log(Datas[i].ToString());
        }
        streamWriter.Close();
    }

    public void SortData()
    {
        // Scores sort highest first. List.Sort is not stable, so entries with equal scores may
        // swap places.
        Datas.Sort((Data a, Data b) =>
        {
            if (a.score>b.score)
            {
                return -1;
            }
            else if (a.score==b.score)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        });
    }
    /// <summary>
    /// 删除存储文件
    /// </summary>
    public void DeleteData()
    {
        // File.Delete does nothing when the file does not exist; the in-memory list is cleared
        // either way.
        File.Delete(Application.persistentDataPath+ "byJson.json");
        Datas.Clear();
    }
}
