/*
 * Settings screen: the two sliders forward their value to AudioMgr as background music and sound
 * effect volume on every change, and ShowMe sets the sliders from AudioMgr's current values.
 * SetResolution maps a ResolutionType to a fixed windowed size.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        //关闭按钮按下关闭面板
        GetControl<Button>("btn_Close").onClick.AddListener(()=> {
            SingletonBase<UIManager>.GetInstance().HidePanel("SettingPanel");
        });

        // 背景音乐音量Slider
        GetControl<Slider>("Slider_MusicValue").onValueChanged.AddListener
            (
                    (float value) => {
                        SingletonBase<AudioMgr>.GetInstance().ChangeBKValue(value);
                    }
            );

        //音效音量Slider
        GetControl<Slider>("Slider_ClipValue").onValueChanged.AddListener
            (
                    (float value) => {
                        SingletonBase<AudioMgr>.GetInstance().ChangeSoundValue(value);
                    }
            );

    }

    /// <summary>
    /// Sizes: little 800x480, mid 1280x720, big 1920x1080, all windowed since the third argument is
    /// false; a type value outside the enum matches no case and leaves the screen unchanged.
    /// </summary>
    public void SetResolution(ResolutionType type)
    {
        switch (type)
        {
            case ResolutionType.little:
                Screen.SetResolution(800, 480,false);
                break;
            case ResolutionType.mid:
                Screen.SetResolution(1280, 720,false);
                break;
            case ResolutionType.big:
                Screen.SetResolution(1920, 1080,false);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void ShowMe()
    {
        base.ShowMe();
        // Setting value here fires onValueChanged when it differs, which sends the same value
        // straight back to AudioMgr.
        GetControl<Slider>("Slider_MusicValue").value = SingletonBase<AudioMgr>.GetInstance().bkValue;
        GetControl<Slider>("Slider_ClipValue").value = SingletonBase<AudioMgr>.GetInstance().soundValue;
    }

}
