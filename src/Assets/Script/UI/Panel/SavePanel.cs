using UnityEngine;
using UnityEngine.UI;

public class SavePanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Save").onClick.AddListener(() =>
        {
            // The input text is passed as typed, even when empty.
            MonoSingleton<GameManager>.GetInstance().SaveRank(GetControl<InputField>("InputField").text);
            SingletonBase<UIManager>.GetInstance().HidePanel("SavePanel");
        });


        GetControl<Button>("btn_Close").onClick.AddListener(()=> {
            SingletonBase<UIManager>.GetInstance().HidePanel("SavePanel");
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
