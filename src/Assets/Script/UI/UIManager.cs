/*
 * Keeps one panel per name under a Canvas kept across scene loads, building the Canvas and one
 * child per E_UI_Layer value when the singleton is first created. ShowPanel loads the prefab from
 * Resources/UI into the chosen layer, HidePanel calls HideMe, destroys the panel and forgets the
 * name, and GetPanel looks it up by that same name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理器，Canvas过场景不销毁，每个层级一个子物体
/// </summary>
public class UIManager : SingletonBase<UIManager>
{
    private Dictionary<string, BasePanel> panelDic = new Dictionary<string, BasePanel>();
    private Transform[] layers = new Transform[4];

    public UIManager()
    {
        GameObject canvas = new GameObject("Canvas");
        Object.DontDestroyOnLoad(canvas);
        for (int i = 0; i < layers.Length; i++)
        {
            layers[i] = new GameObject(((E_UI_Layer)i).ToString()).transform;
            layers[i].SetParent(canvas.transform);
        }
    }

    /// <summary>
    /// 显示面板，已显示的面板再次调用ShowMe
    /// </summary>
    public void ShowPanel<T>(string panelName, E_UI_Layer layer) where T : BasePanel
    {
        if (panelDic.ContainsKey(panelName))
        {
            panelDic[panelName].ShowMe();
            return;
        }
        // The layer argument applies only when the panel is first created; a repeat ShowPanel
        // leaves it where it is.
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("UI/" + panelName), layers[(int)layer]);
        T panel = obj.GetComponent<T>();
        panelDic.Add(panelName, panel);
        panel.ShowMe();
    }

    /// <summary>
    /// 隐藏并销毁面板
    /// </summary>
    public void HidePanel(string panelName)
    {
        if (panelDic.ContainsKey(panelName))
        {
            panelDic[panelName].HideMe();
            GameObject.Destroy(panelDic[panelName].gameObject);
            panelDic.Remove(panelName);
        }
    }

    /// <summary>
    /// 得到正在显示的面板
    /// </summary>
    public T GetPanel<T>(string panelName) where T : BasePanel
    {
        if (panelDic.ContainsKey(panelName))
        {
            return panelDic[panelName] as T;
        }
        return null;
    }
}
