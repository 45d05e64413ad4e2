using UnityEngine;
using UnityEngine.UI;

public class TeachPanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        //关闭界面
        GetControl<Button>("btn_Close").onClick.AddListener(()=> {
            // The close button only hides this panel; no game state changes.
            SingletonBase<UIManager>.GetInstance().HidePanel("TeachPanel");
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
