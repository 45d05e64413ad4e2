//游戏难度
public enum GameLevel
{
    /// <summary>
    /// Order matters: WinPanel picks the next level as this value plus one, so 地狱 must stay last.
    /// </summary>
    简单,
    普通,
    困难,
    地狱,
}

//分辨率
public enum ResolutionType
{
    little,
    mid,
    big,
}

public enum EnemyState
{
    Forward, //前行
    Shotting, //射击到位，不动
    Die, //死亡
    Run, //后撤
}

//Boss状态
public enum BossState
{
    Walk, //前进斩
    Rest, //后撤休息
}

public enum E_UI_Layer
{
    Bot,
    Mid,
    Top,
    System,
}
