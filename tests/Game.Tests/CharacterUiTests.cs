using System;
using System.IO;
using System.Linq;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The character window's equipment and skill jobs as a user types them into the UnityPlayer, against the
    /// server stand-in: the account set up first, a step of the server or of the screen between the typed lines around it.</summary>
    [Collection("Network")]
    public class CharacterUiTests : ServerTestBase
    {
        const string Character = "UIRoot/CharacterPanelController/", Open = "wait 0.5\nclick LoginPanel/myLoginBtn\nwait 1.5\nclick MainPanel/myCharacterTab\n";

        string[] Play(string device, Action setUp, params object[] steps)
        {
            Assert.Equal(ErrCode.Ok, Login(device));
            setUp();
            ConnectManager.Instance.UnlinkPlayer();
            SystemInfo.deviceUniqueIdentifier = device;
            LogUtilsRegister.Register();
            StringWriter output = new StringWriter();
            Assert.Equal("", ConfigTests.Errors(() => new UnityPlayer.Player().Run(
                new ItemUiTests.Lines(steps.SelectMany(s => s is Action a ? ItemUiTests.Step(a) : ((string)s).Split('\n'))), output)));
            return output.ToString().Split("> ").Where(b => b.StartsWith("list")).ToArray();
        }

        [Fact]
        public void TheWornSwordsUpgradeShowsItsPropsGoingUp()
        {
            string[] screens = Play("character_ui_equip", () =>
            {
                Player player = ServerAccount.Player;
                int sword = player.GetItemById(1001).ItemIndex;
                player.GetItem(sword).GetParam<ItemParamEquip>().Level = EquipUpgradeManager.Instance.GetUpgradeInfo(1).LevelLimit;
                player.Jingjie = Jingjie.Yinqi;
                player.WearEquip(EquipPos.Weapon, sword);
                Give((111, 1));
            }, Open + $"click {Character}myCharacterPanel/myTabPanel/myToggleGroup/myGroup/Equip\nwait 0.2\nclick {Character}myCharacterPanel/myEquipDetailPanel/myLevelUpBtn\n"
                + $"wait 0.2\nlist\nclick {Character}myEquipUpgradePanel/myUpgradePanel/myCanUpgradeObj/myUpgradeBtn\nwait 0.5\nlist\nquit");

            Assert.Contains($"{Character}myEquipUpgradePanel/myUpgradePanel/myUpgradeLevelText \"Lv.4/4\"\n", screens[0]);
            Assert.Contains("UIRoot/EquipUpgradeConfirmDialog/myMainPropItem/myPropPreviewObj/myPropValueFromText \"40\"\n", screens[1]);
            Assert.Contains("UIRoot/EquipUpgradeConfirmDialog/myMainPropItem/myPropPreviewObj/myPropValueToText \"50\"\n", screens[1]);
        }

        [Fact]
        public void TheChangePanelOpenedASecondTimeSelectsItsFirstItemAgain()
        {
            const string Weapon = Character + "myCharacterPanel/myEquipPanel/myToggleGroup/myGroup/Weapon\nwait 0.2\n";
            string[] screens = Play("character_ui_change", () => { }, Open + $"click {Character}myCharacterPanel/myTabPanel/myToggleGroup/myGroup/Equip\n"
                + $"wait 0.2\nclick {Weapon}click {Character}myBackBtn\nwait 0.2\nclick {Weapon}list\nquit");

            Assert.Contains($"{Character}myChangeEquipPanel/myEquipDetailPanel/myName \"铁剑\"\n", screens[0]);
        }

        [Fact]
        public void ASkillsLevelUpWithoutGanwuAndAMergeOfAnOwnedSkillShowTheRefusals()
        {
            const int Slash = 1111, SwordQi = 1112;
            string[] screens = Play("character_ui_skill", () =>
            {
                ServerAccount.Player.EquipSkill(ItemType.ActiveSkill, 0, ServerAccount.Player.GetItemById(Slash).ItemIndex);
                Give((Slash + SkillManager.SKILL_PIECE_OFFSET, 10));
            }, Open, (Action)(() => Give((SwordQi, 1))), // a new skill of the kind: its new mark in the detail panel
                $"click {Character}myCharacterPanel/myTabPanel/myToggleGroup/myGroup/ActiveSkill\nwait 0.2\nclick {Character}myCharacterPanel/mySkillDetailPanel/myLevelUpBtn\n"
                + $"wait 0.2\nclick {Character}mySkillUpgradePanel/LevelUpPanel/myCanLevelUpGo/myLevelUpBtn\nlist\nclick UIRoot/MessageDialog/myOkBtn",
                (Action)(() => WindowManager.Instance.Popup(WindowName.SKILL_MERGE_CONFIRM_DIALOG).GetComponent<SkillMergeConfirmDialog>().Init(Slash)),
                "click UIRoot/SkillMergeConfirmDialog/myMergeBtn\nwait 0.5\nlist\nquit");

            Assert.Contains($"{Character}mySkillUpgradePanel/LevelUpPanel/mySkillNameText \"斩击\"\n", screens[0]);
            Assert.Contains("UIRoot/MessageDialog/myText \"感悟不足\"\n", screens[0]);
            Assert.Contains("/myText \"已拥有该功法\"\n", screens[1]); // maybe MessageDialog[1]: a UIRoot that ClientTests keeps shows each message twice
            Assert.Equal(10, ServerAccount.Player.GetItemAmount(Slash + SkillManager.SKILL_PIECE_OFFSET));
        }
    }
}
