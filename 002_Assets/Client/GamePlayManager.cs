/*
 * Each frame advances a clock by scaled time and runs every queued step whose time has come.
 * Rounds are fetched from MeManager.MainGame one at a time. Play loops until it runs out of
 * rounds, reaches a step still in the future, or the game ends.
 */
using System;
using Common;
using UnityEngine;

// 战斗回放：按回合取出服务器推来的步骤，到了步骤的时间就交给对应的消息处理；
// 用缩放后的时间，所以 GameSpeedUI 设的 Time.timeScale 就是战斗速度
public class GamePlayManager : MonoBehaviour
{
    public static GamePlayManager Instance;

    public bool IsGameEnd { get; private set; }
    public event Action OnGameEnd;

    private GameRoundMsg myRound;
    private int myStep;
    private float myTime;
    private bool myFastforward;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Update()
    {
        myTime += Time.deltaTime;
        Play();
    }

    /// <summary>快进：排队的步骤一下子放完</summary>
    public void Fastforward()
    {
        myFastforward = true;
        Play();
    }

    private void Play()
    {
        while (!IsGameEnd && MeManager.MainGame != null)
        {
            if (myRound == null && (myRound = MeManager.MainGame.GetRoundMsg()) == null)
            {
                // With no round waiting the clock is reset, so idle time is not counted against
                // the next round.
                myTime = 0;
                return;
            }
            if (myStep == myRound.StepList.Count)
            {
                // 回合结束在最后一步的时间，多出的时间留给下一回合
                myTime -= myStep > 0 ? myRound.StepList[myStep - 1].Time : 0;
                myRound = null;
                myStep = 0;
                continue;
            }
            GameStepMsg step = myRound.StepList[myStep];
            if (!myFastforward && step.Time > myTime)
            {
                return;
            }
            myStep++;
            RunStep(step);
            // Checked after every step, so the loop stops right after the step that ends the game.
            if (MeManager.MainGame.GameEnd.IsGameEnd)
            {
                IsGameEnd = true;
                OnGameEnd?.Invoke();
            }
        }
    }

    private static void RunStep(GameStepMsg step)
    {
        MyNetwork.Instance.HandleMessage(step.MsgType, SerializeUtils.DeserializeSafe(step.Data));
    }
}
