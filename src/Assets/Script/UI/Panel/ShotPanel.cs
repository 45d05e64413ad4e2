using UnityEngine;
using UnityEngine.UI;

public class ShotPanel : MonoBehaviour
{
    private Vector3 targetPos;
    public Vector3 phoneOffset;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        targetPos = Input.mousePosition;
        //规定界面的位置
        transform.position = targetPos + phoneOffset;
    }

}
