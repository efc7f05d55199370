/*
 * A toggle row that stores its level info and panel from Init. When switched on it shows and fills
 * the panel's detail view, and switching off does nothing.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

// 秘境列表的一层：选中时在详情面板里显示
[RequireComponent(typeof(Toggle))]
public class StageSecretAreaListPanelItem : MonoBehaviour
{
    public Text myNameText;

    private StagePartInfoSecretArea myInfo;
    private StageSecretAreaListPanel myPanel;

    void Awake()
    {
        GetComponent<Toggle>().onValueChanged.AddListener(OnValueChanged);
    }

    public void Init(StagePartInfoSecretArea info, StageSecretAreaListPanel panel)
    {
        myInfo = info;
        myPanel = panel;
        // Example: StageLevel 3 looks up key "stage_level_3".
        myNameText.text = LanguageManager.Instance.GetText(string.Format("stage_level_{0}", info.StageLevel));
    }

    private void OnValueChanged(bool value)
    {
        if (value)
        {
            myPanel.myDetailPanel.gameObject.SetActive(true);
            myPanel.myDetailPanel.Init(myInfo);
        }
    }
}
