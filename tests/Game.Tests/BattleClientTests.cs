using System.Diagnostics;
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ErrCode = Common.ErrCode;

namespace Game.Tests
{
    /// <summary>The battle scene on the Unity stand-in: GamePlayManager plays the streamed turns, the end UI shows the result.</summary>
    [Collection("Network")]
    public class BattleClientTests : ServerTestBase
    {
        GameObject myScene;
        GamePlayManager myPlay;
        GameEndUI myEndUI;
        int myEnded;

        /// <summary>As StageListPanel starts a stage: all the game's pushes come before the answer.</summary>
        static void StartStage(int stageId)
        {
            int? result = null;
            OperPlayerStartStage.DoOperation(stageId, ec => result = ec);
            PumpUntil(() => result != null);
            Assert.Equal(ErrCode.Ok, result.Value);
        }

        T Load<T>() where T : Component
        {
            return Object.Instantiate(Resources.Load<GameObject>(typeof(T).Name), myScene.transform).GetComponent<T>();
        }

        /// <summary>The battle scene, loaded for the current game: the playback, the end UI with its win (award) and lose
        /// panels. GameRoot is there without entity views (their prefabs are not written), so it never starts.</summary>
        void EnterBattle()
        {
            if (myScene != null)
            {
                // as a scene load: the old scene goes first
                Object.Destroy(myScene);
                PlayerLoop.Tick(0.02f);
            }
            myScene = new GameObject("Battle");
            myScene.SetActive(false);
            GameRoot.Instance = new GameObject("GameRoot").AddComponent<GameRoot>();
            GameRoot.Instance.transform.SetParent(myScene.transform);
            GameRoot.Instance.gameObject.SetActive(false);
            myPlay = Load<GamePlayManager>();
            myPlay.OnGameEnd += () => myEnded++;
            myEnded = 0;
            myEndUI = Load<GameEndUI>();
            myEndUI.myWinEffect = Load<GameAwardPanel>().gameObject;
            myEndUI.myWinEffect.GetComponent<GameAwardPanel>().myEndUI = myEndUI;
            myEndUI.myLoseEffect = Load<GameLosePanel>().gameObject;
            myEndUI.myWinEffect.SetActive(false);
            myEndUI.myLoseEffect.SetActive(false);
            ItemIconManager icons = Load<ItemIconManager>();
            icons.myDefAwardPrefab = Resources.Load<GameObject>("ItemAwardIcon");
            icons.myDefPrefab = Resources.Load<GameObject>("ItemIcon");
            Load<GlobalQualityImage>();
            myScene.SetActive(true);
        }

        /// <summary>Frames of 0.1 s with the network pumped, until the game has ended; the result; then the end UI's delay.</summary>
        void PlayToEnd()
        {
            for (int i = 0; i < 1000 && !myPlay.IsGameEnd; i++)
            {
                MyNetwork.Instance.LateUpdate();
                PlayerLoop.Tick(0.1f);
            }
            Assert.True(myPlay.IsGameEnd);
            PumpUntil(() => MeManager.Instance.GameResult != null);
            for (int i = 0; i < 30; i++)
            {
                PlayerLoop.Tick(0.1f);
            }
        }

        static bool GameEndAwardLeft()
        {
            return AwardManager.Instance.MsgList.Any(m => m.SourceData.SourceOperate == SourceOperate.GameEnd);
        }

        [Fact]
        public void TurnsPlayInTimeFastforwardEndsAtOnceAndTheResultPanelsTakeTheAwards()
        {
            Assert.Equal(ErrCode.Ok, Login("battle_client"));
            AwardManager.Instance.MsgList.Clear();
            SettingManager.Instance.BattleSpeed = 1;
            string errors = ConfigTests.Errors(() =>
            {
                StartStage(101);
                EnterBattle();
                GameBattleNextStageBtn next = Load<GameBattleNextStageBtn>();
                PlayerLoop.Tick(0.1f);
                Assert.False(myPlay.IsGameEnd);
                Assert.NotEmpty(MeManager.MainGame.RoundMsgList); // paced: later turns wait
                PlayToEnd();
                Assert.Equal(1, myEnded);
                Assert.True(MeManager.Instance.GameResult.Win);
                Assert.DoesNotContain(MeManager.MainGame.Container.EntityDict.Values, e => e.GetComponent<MonsterComponent>() != null);
                GameAwardPanel award = myEndUI.myWinEffect.GetComponent<GameAwardPanel>();
                Assert.True(award.gameObject.activeSelf && !myEndUI.myLoseEffect.activeSelf);
                Assert.Equal("+100", award.myMoneyText.text);
                var items = MeManager.Instance.GameResult.AwardList.Where(a => !new[] { Const.PlayerExpItemId, Const.MoneyId, Const.DiamonId, Const.GanwuId }.Contains(a.Id));
                Assert.Equal(items.Count(), award.myAwardSlot.GetComponentsInChildren<ItemAwardIcon>().Length);
                Assert.False(GameEndAwardLeft());

                Give((Const.PlayerExpItemId, 540));
                EventSystem.current.Click(next.gameObject);
                PumpUntil(() => MeManager.MainGame.StageId == 102);
                EnterBattle();
                PlayerLoop.Tick(0.02f);
                float playback = MeManager.MainGame.RoundMsgList.Sum(r => r.StepList.Last().Time);
                Stopwatch watch = Stopwatch.StartNew();
                myPlay.Fastforward();
                Assert.True(myPlay.IsGameEnd);
                Assert.Equal(1, myEnded);
                Assert.Empty(MeManager.MainGame.RoundMsgList);
                PlayToEnd();
                Assert.True(myEndUI.myWinEffect.activeSelf);
                Assert.True(watch.Elapsed.TotalSeconds < playback / 2); // the result without waiting out the turns' playback

                StartStage(201);
                EnterBattle();
                LeaveGameBtn leave = Load<LeaveGameBtn>();
                Load<GameSpeedUI>();
                PlayerLoop.Tick(0.02f);
                Assert.Equal(2, Time.timeScale); // speed 2 once stage 101 is cleared
                PlayToEnd();
                Assert.Equal(1, Time.timeScale);
                Assert.False(MeManager.Instance.GameResult.Win);
                Assert.True(myEndUI.myLoseEffect.activeSelf && !myEndUI.myWinEffect.activeSelf);
                Assert.False(GameEndAwardLeft());

                EventSystem.current.Click(leave.myBtn.gameObject);
                PumpUntil(() => MeManager.MainGame == null);
                Object.Destroy(myScene);
                PlayerLoop.Tick(0.02f);
            });
            GameRoot.Instance = null;
            Assert.Equal("", errors);
            Assert.Empty(myErrors);
        }
    }
}
