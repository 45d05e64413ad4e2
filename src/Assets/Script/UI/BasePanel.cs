/*
 * Base for UI panels: GetControl searches all children, inactive ones included, and returns the
 * first component of type T whose object name matches, or null.
 */
using UnityEngine;

/// <summary>
/// 面板基类，查找子物体上的控件
/// </summary>
public class BasePanel : MonoBehaviour
{
    /// <summary>
    /// 得到面板子物体上对应名字的控件
    /// </summary>
    protected T GetControl<T>(string controlName) where T : Component
    {
        foreach (T control in GetComponentsInChildren<T>(true))
        {
            if (control.name == controlName)
            {
                return control;
            }
        }
        return null;
    }

    public virtual void ShowMe()
    {
    }

    public virtual void HideMe()
    {
    }
}
