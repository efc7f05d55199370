/*
 * Two plain field bags passed as window switch data, with no behavior of their own.
 */
using Common;

// 切到关卡窗口时带的数据
public class StagePanelSwitchData
{
    public int StageId;
    public bool ShowReturn;
}

// 切到秘境窗口时带的数据
public class StageSecretAreaPanelSwitchData
{
    public ElementType ElementType;
    public bool ShowReturn;
}
