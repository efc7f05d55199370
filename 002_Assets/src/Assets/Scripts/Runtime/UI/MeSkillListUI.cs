/*
 * Rebuilds the skill list for the controlled character's entity each time that character changes.
 */
using UnityEngine;

public class MeSkillListUI : MeCharacterUIBase
{
    public SkillListUI mySkillListUI;

    protected override void HandleMeCharacterUpdate()
    {
        mySkillListUI.Init(GameRoot.Instance.myMeCharacter.myEntity);
    }
}
