/*
 * Icon for one skill of an entity, with a countdown of rounds left until the skill is ready. Init
 * drops the subscriptions from any previous Init and reads the skill data by index. It then
 * subscribes to both the entity's round component and the container root's round driver, and
 * either event recomputes the countdown.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameSkillIcon : MonoBehaviour
{
    public MyEntity myEntity { get; set; }
    public int mySkillIndex { get; set; }
    public SkillData mySkillData { get; set; }
    public Image myIcon;
    public GameObject myCdObj;
    public Text myCdText;

    MyRound myRoundComp;
    MyRoundDriver myRoundDriver;
    public void Init(MyEntity entity, int skillIndex)
    {
        // Must run before the fields below are overwritten, since it unsubscribes through the old
        // references.
        ClearListener();
        myEntity = entity;
        mySkillIndex = skillIndex;
        var skillAgent = entity.GetComponent<MySkillAgent>();
        mySkillData = skillAgent.Component.GetSkillData(skillIndex);
        myRoundComp = entity.GetComponent<MyRound>();
        myRoundComp.Component.OnRoundUpdated += MyRoundComp_OnRoundUpdated;
        myRoundDriver = entity.myContainer.myRootEntity.GetComponent<MyRoundDriver>();
        myRoundDriver.OnRoundUpdate += MyRoundDriver_OnRoundUpdate;
        myIcon.sprite = ResourceManager.Instance.LoadSprite(Formula.GetEcEntityIcon(mySkillData.SkillClassId));
        UpdateCd();
    }

    private void OnDestroy()
    {
        ClearListener();
    }

    void ClearListener()
    {
        if (myRoundComp != null)
        {
            myRoundComp.Component.OnRoundUpdated -= MyRoundComp_OnRoundUpdated;
        }
        if (myRoundDriver != null)
        {
            myRoundDriver.OnRoundUpdate -= MyRoundDriver_OnRoundUpdate;
        }
    }

    public void UpdateCd()
    {
        // Example: SkillCD 3, current round 10 and last use in round 8 give lastCd 2 and nextCd 3
        // - 2 + 1 = 2, so 2 is shown. At round 11 the count is 1; at round 12 it is 0 and the
        // counter hides.
        int lastCd = myRoundComp.Component.Round - mySkillData.LastRound;
        int nextCd = BattleFormula.SkillCD(mySkillData.Props) - lastCd + 1;
        if (nextCd > 0)
        {
            myCdObj.SetActive(true);
            myCdText.text = nextCd.ToString();
        }
        else
        {
            myCdObj.SetActive(false);
        }
    }
    
    private void MyRoundComp_OnRoundUpdated(RoundComponent roundComp)
    {
        UpdateCd();
    }

    private void MyRoundDriver_OnRoundUpdate()
    {
        UpdateCd();
    }
}
