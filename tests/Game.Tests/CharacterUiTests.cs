/*
 * Drives the character window through typed UnityPlayer scripts. Each test logs a device's account
 * in, edits the server's player directly in a set-up callback, then replays the typed lines.
 * Afterwards it checks the listed screens and the server's player. In these tests, screens[0]
 * holds what the first list line printed and screens[1] what the second printed.
 */
using System;
using Common;
using Xunit;

namespace Game.Tests
{
    /// <summary>The character window's equipment and skill jobs as a user types them into the UnityPlayer, against the
    /// server stand-in: the account set up first, a step of the server between the typed lines around it.</summary>
    [Collection("Network")]
    public class CharacterUiTests : ServerTestBase
    {
        /// <summary>
        /// Open is ToMap followed by a click on the character tab, so every script begins on the
        /// map with this window open; Character prefixes the window's object paths.
        /// </summary>
        const string Character = "UIRoot/CharacterPanelController/", Open = ToMap + "click MainPanel/myCharacterTab\n";

        /// <summary>The account of that device made and set up on the server, then the player's run.</summary>
        string[] Play(string device, Action setUp, params object[] steps)
        {
            // The set-up can only touch ServerAccount.Player once this login has created the
            // device's account.
            Assert.Equal(ErrCode.Ok, Login(device));
            // Set-up runs before UnlinkPlayer and before any typed line, so the run sees the
            // edited player.
            setUp();
            ConnectManager.Instance.UnlinkPlayer();
            return Play(device, steps);
        }

        [Fact]
        public void TheWornSwordsUpgradeTakesItsMaterialsAndShowsItsPropsGoingUp()
        {
            const int RefineSand = 111;
            int sword = 0;
            string[] screens = Play("character_ui_equip", () =>
            {
                Player player = ServerAccount.Player;
                sword = player.GetItemById(1001).ItemIndex;
                // Raising the level to upgrade row 1's LevelLimit offers the upgrade instead of a
                // level up; the screen check below expects that to read Lv.4/4.
                player.GetItem(sword).GetParam<ItemParamEquip>().Level = EquipUpgradeManager.Instance.GetUpgradeInfo(1).LevelLimit;
                // Without this raise the upgrade is refused for jingjie, as the equipment refusal
                // test shows.
                player.Jingjie = Jingjie.Yinqi;
                player.WearEquip(EquipPos.Weapon, sword);
                // The one refine sand the upgrade takes; the last check expects the bag to be left
                // with none.
                Give((RefineSand, 1));
            }, Open + $"click {Character}myCharacterPanel/myTabPanel/myToggleGroup/myGroup/Equip\nwait 0.2\nclick {Character}myCharacterPanel/myEquipDetailPanel/myLevelUpBtn\n"
                + $"wait 0.2\nlist\nclick {Character}myEquipUpgradePanel/myUpgradePanel/myCanUpgradeObj/myUpgradeBtn\nwait 0.5\nlist");

            Assert.Contains($"{Character}myEquipUpgradePanel/myUpgradePanel/myUpgradeLevelText \"Lv.4/4\"\n", screens[0]);
            Assert.Contains("UIRoot/EquipUpgradeConfirmDialog/myMainPropItem/myPropPreviewObj/myPropValueFromText \"40\"\n", screens[1]);
            Assert.Contains("UIRoot/EquipUpgradeConfirmDialog/myMainPropItem/myPropPreviewObj/myPropValueToText \"50\"\n", screens[1]);
            // The main prop's preview from 40 to 50 and an upgrade level of 2 show that the click
            // went through on the server.
            Assert.Equal(2, ServerAccount.Player.GetItem(sword).GetParam<ItemParamEquip>().UpgradeLevel);
            Assert.Equal(0, ServerAccount.Player.GetItemAmount(RefineSand));
        }

        [Fact]
        public void TheChangePanelOpenedASecondTimeSelectsItsFirstItemAgain()
        {
            // Ends with its own wait, so each "click {Weapon}" is a weapon-slot click plus a 0.2 s
            // pause.
            const string Weapon = Character + "myCharacterPanel/myEquipPanel/myToggleGroup/myGroup/Weapon\nwait 0.2\n";
            // Opens the change panel from the weapon slot, backs out, opens it again and lists
            // only then, so the name check sees the reopened panel.
            string[] screens = Play("character_ui_change", () => { }, Open + $"click {Character}myCharacterPanel/myTabPanel/myToggleGroup/myGroup/Equip\n"
                + $"wait 0.2\nclick {Weapon}click {Character}myBackBtn\nwait 0.2\nclick {Weapon}list");

            Assert.Contains($"{Character}myChangeEquipPanel/myEquipDetailPanel/myName \"铁剑\"\n", screens[0]);
        }

        [Fact]
        public void ASkillsLevelUpWithoutGanwuShowsTheRefusal()
        {
            const int Slash = 1111;
            string[] screens = Play("character_ui_skill", () =>
            {
                // Puts the skill in active slot 0 so the skill tab has a skill to level up; no
                // ganwu is given, so the level up is refused.
                ServerAccount.Player.EquipSkill(ItemType.ActiveSkill, 0, ServerAccount.Player.GetItemById(Slash).ItemIndex);
            }, Open + $"click {Character}myCharacterPanel/myTabPanel/myToggleGroup/myGroup/ActiveSkill\nwait 0.2\nclick {Character}myCharacterPanel/mySkillDetailPanel/myLevelUpBtn\n"
                + $"wait 0.2\nclick {Character}mySkillUpgradePanel/LevelUpPanel/myCanLevelUpGo/myLevelUpBtn\nlist");

            Assert.Contains($"{Character}mySkillUpgradePanel/LevelUpPanel/mySkillNameText \"斩击\"\n", screens[0]);
            Assert.Contains("UIRoot/MessageDialog/myText \"感悟不足\"\n", screens[0]);
        }
    }
}
