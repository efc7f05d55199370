/*
 * Opens a detail view when given data: null is ignored, and otherwise the data must be a boxed
 * int, which is passed to ShowDetailPanel with 0.
 */
using UnityEngine;

public class BagualuPanel : PlayerUIBase, ISwitchableWindow
{
    public CommonTabPanel myTabPanel;
    public CommonBackBtn myBackBtn;
    public MergePanel myMergePanel;
    public EquipSplitPanel myEquipSplitPanel;

    public void SwitchTo(object data)
    {
        if (data == null)
        {
            return;
        }
        myBackBtn.ShowReturnObj();
        myMergePanel.ShowDetailPanel((int)data, 0);
    }
}
