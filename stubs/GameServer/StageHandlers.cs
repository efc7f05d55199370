// Stand-in for the game's server: the stage requests. Start (2001) and mop-up (2031) check the StageInfo:
// first or repeat user start / RepeatMopUp, PreStage cleared, Repeat count, FunctionLimitManager for secret
// areas and the demon battlefield, First/RepeatCost (times the mop-up count), and pay the cost. A start plays
// the stage at once (Battle): GAME_START, the turns as GAME_ROUND, then PLAYER_AWARD (AsGameEnd: on a win the
// rolls of First/RepeatAwards, on a loss FaildReward), PLAYER_GAME_RESULT and, on a win, PLAYER_STAGE_COMPLETE
// (StageCount, the demon battlefield's layer), these last ones once the client has entered the battle scene (SceneLoadTime);
// the client waits out the turns' playback itself. A mop-up gives each time's RepeatAwards rolls in its response
// (a level change by them goes to the PlayerLevel tasks).
// Leave (2016) ends the game with GAME_DESTROY. A demon battlefield layer's clear banks the hang-up reward of
// the old layer in DemonBattleFieldHangUpReward; the hang-up reward (2037) gives the bank and HangUpReward of the
// player's layer for the time since the last clear or claim (or the player's creation), the rates taken per
// hour (inferred). Debug move (2903) puts a character of the game on the target cell with a Move action
// (ActionGridMove), pushed and ended at once.
// Left out: daily reset of Repeat counts; the fraction of an item that a hang-up bank rounds away; checks of
// the debug move's target cell.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>玩家 id → 正在进行的游戏</summary>
        private readonly Dictionary<long, EcContainer> myGames = new Dictionary<long, EcContainer>();
        private long myLastGameId = 0;
        /// <summary>客户端进战斗场景的时间（秒）：GameEndUI.Start 先记下等级与经验，奖励与结果在这之后到</summary>
        const float SceneLoadTime = 0.5f;

        partial void AddStageHandlers()
        {
            myHandlers.Add(ReqType.PLAYER_START_STAGE, StartStage);
            myHandlers.Add(ReqType.PLAYER_LEAVE_GAME, LeaveGame);
            myHandlers.Add(ReqType.PLAYER_MOP_UP_STAGE, MopUpStage);
            myHandlers.Add(ReqType.PLAYER_GET_DEMON_BATTLEFIELD_HANG_UP_REWARD, GetDemonBattlefieldHangUpReward);
            myHandlers.Add(ReqType.PLAYER_DEBUG_MOVE, DebugMove);
        }

        /// <summary>开始（mopUp 为 false）或扫荡 times 次之前的检查；cost 为物品 id→数量</summary>
        static int CheckStage(Player player, StageInfo info, int times, bool mopUp, out Dictionary<int, int> cost)
        {
            cost = null;
            if (info == null)
            {
                return ErrCode.PLAYER_STAGE_NOT_EXIST;
            }
            int count = player.GetStageCount(info.Id);
            if (mopUp && count == 0)
            {
                return ErrCode.PLAYER_STAGE_FIRST_NOT_SUPPORT_MOP_UP;
            }
            if (mopUp ? !info.RepeatMopUp : !(count == 0 ? info.FirstUserStart : info.RepeatUserStart))
            {
                return mopUp ? ErrCode.PLAYER_STAGE_NOT_SUPPORT_MOP_UP : ErrCode.PLAYER_STAGE_NOT_ALLOW_USER_START;
            }
            if (info.PreStage > 0 && player.GetStageCount(info.PreStage) == 0)
            {
                return ErrCode.PLAYER_STAGE_NOT_AVAILABLE;
            }
            if (info.Repeat > 0 && count + times > info.Repeat)
            {
                return ErrCode.PLAYER_STAGE_REPEAT_COUNT_FULL;
            }
            if (info.Type == StageType.SecretArea && FunctionLimitManager.Instance.IsLimit(player, FunctionType.SecretArea)
                || info.Type == StageType.DemonBattlefield && FunctionLimitManager.Instance.IsLimit(player, FunctionType.DemonBattlefield))
            {
                return ErrCode.PLAYER_FUNCTION_LIMITED;
            }
            cost = (count == 0 ? info.FirstCost : info.RepeatCost).ToDictionary(pair => pair.Key, pair => pair.Value * times);
            return player.HasItems(cost) ? ErrCode.Ok : ErrCode.PLAYER_STAGE_COST_NOT_ENOUGH;
        }

        int StartStage(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            Player player = connection.Account.Player;
            StageInfo info = StageManager.Instance.GetInfo(((PlayerStartStageRequest)data).StageId);
            int errCode = CheckStage(player, info, 1, false, out Dictionary<int, int> cost);
            if (errCode != ErrCode.Ok)
            {
                return errCode;
            }
            response = ConsumeItems(player, IndexCounts(player, cost), SourceOperate.StageStart);
            PlayStage(connection.Account, info);
            return ErrCode.Ok;
        }

        /// <summary>开一局并打完，推送开始与各回合；客户端进了战斗场景再结算（end），回合由客户端自己放完</summary>
        void PlayGame(Account account, StageInfo info, Action<EcContainer, int, int> end)
        {
            EcContainer game = Battle.Build(account.Player, info, ++myLastGameId);
            myGames[account.Player.Id] = game;
            account.Connection.Push(MsgType.GAME_START, new GameStartMsg { Game = game, Faction = Battle.PlayerFaction });
            List<GameRoundMsg> rounds = new List<GameRoundMsg>();
            int winFaction = Battle.Run(game, rounds);
            rounds.ForEach(round => account.Connection.Push(MsgType.GAME_ROUND, round));
            Task.Delay(TimeSpan.FromSeconds(SceneLoadTime)).ContinueWith(task =>
            {
                lock (myLock)
                {
                    end(game, winFaction, rounds.Count);
                }
            });
        }

        /// <summary>打一关：奖励、结果与通关；赢了再 onWin</summary>
        void PlayStage(Account account, StageInfo info, Action onWin = null)
        {
            PlayGame(account, info, (game, winFaction, roundCount) =>
            {
                Player player = account.Player;
                bool win = winFaction == Battle.PlayerFaction;
                int count = player.GetStageCount(info.Id);
                AsGameEnd source = new AsGameEnd { SourceOperate = SourceOperate.GameEnd, GameId = game.Id };
                PlayerAwardMsg award = Awards.Give(account, win ? Awards.Roll(player, count == 0 ? info.FirstAwards : info.RepeatAwards) : info.FaildReward.ToList(), source);
                account.Connection?.Push(MsgType.PLAYER_GAME_RESULT, new GameResultMsg { GameClassId = game.ClassId, GameId = game.Id, Win = win, WinFaction = winFaction, Round = roundCount, AwardList = award.DataList });
                if (!win)
                {
                    return;
                }
                player.SetStageCount(info.Id, count + 1);
                StagePartInfoDemonBattlefield demon = info.PartInfo as StagePartInfoDemonBattlefield;
                if (demon != null)
                {
                    BankHangUpReward(player, TimeManager.Instance.GetClientRealtime());
                    player.DemonBattlefieldLayer = demon.Layer;
                }
                account.Connection?.Push(MsgType.PLAYER_STAGE_COMPLETE, new IntData { Val = info.Id });
                Tasks.Progress(account, "StageComplete", 1);
                onWin?.Invoke();
            });
        }

        int LeaveGame(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            long gameId = ((LongData)data).Val;
            long playerId = connection.Account.Player.Id;
            if (!myGames.TryGetValue(playerId, out EcContainer game) || game.Id != gameId)
            {
                return ErrCode.PLAYER_GAME_NOT_EXIST;
            }
            myGames.Remove(playerId);
            connection.Push(MsgType.GAME_DESTROY, new LongData { Val = gameId });
            return ErrCode.Ok;
        }

        int MopUpStage(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerMopUpStageRequest request = (PlayerMopUpStageRequest)data;
            Player player = connection.Account.Player;
            StageInfo info = StageManager.Instance.GetInfo(request.StageId);
            int errCode = CheckStage(player, info, request.Count, true, out Dictionary<int, int> cost);
            if (errCode != ErrCode.Ok)
            {
                return errCode;
            }
            PlayerMopUpStageResponse mopUpResponse = new PlayerMopUpStageResponse();
            mopUpResponse.RemoveItemRep = ConsumeItems(player, IndexCounts(player, cost), SourceOperate.StageMopUp);
            mopUpResponse.AwardList = new List<PlayerAwardMsg>();
            int level = player.Level;
            for (int i = 0; i < request.Count; i++)
            {
                // 奖励在回应里，客户端自己加上，不推送
                PlayerAwardMsg award = new PlayerAwardMsg();
                award.SourceData = Awards.Source(SourceOperate.StageMopUp);
                foreach (KeyValuePair<int, int> item in Awards.Roll(player, info.RepeatAwards))
                {
                    AwardData awardData = Awards.NewAward(player, item.Key, item.Value);
                    player.Award(new List<AwardData> { awardData }, award.SourceData);
                    award.DataList.Add(awardData);
                }
                mopUpResponse.AwardList.Add(award);
            }
            player.SetStageCount(info.Id, player.GetStageCount(info.Id) + request.Count);
            mopUpResponse.StageCountDict[info.Id] = request.Count;
            Tasks.Progress(connection.Account, "StageComplete", request.Count);
            Awards.ReportLevel(connection.Account, level);
            response = mopUpResponse;
            return ErrCode.Ok;
        }

        int GetDemonBattlefieldHangUpReward(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            Player player = connection.Account.Player;
            long now = TimeManager.Instance.GetClientRealtime();
            BankHangUpReward(player, now);
            List<KeyValuePair<int, int>> items = player.DemonBattleFieldHangUpReward.Where(pair => pair.Value > 0).ToList();
            if (items.Count > 0)
            {
                Awards.Give(connection.Account, items, Awards.Source(SourceOperate.DemonBattlefieldHangUp));
            }
            player.DemonBattleFieldHangUpReward.Clear();
            player.SetDemonBattleFieldHangUpRewardDirty();
            player.LastDemonBattlefieldHangUpRewardTime = now;
            return ErrCode.Ok;
        }

        /// <summary>当前层自上次领取或通关以来的挂机所得按此层的速率存进 DemonBattleFieldHangUpReward，从 now 起重新计时</summary>
        static void BankHangUpReward(Player player, long now)
        {
            StagePartInfoDemonBattlefield info = StageDemonBattlefieldManager.Instance.GetInfoByLayer(player.DemonBattlefieldLayer);
            float hours = Formula.SecondToHour(TimeManager.CalcTimeElapsed(Math.Max(player.LastDemonBattlefieldHangUpRefreshTime, player.CreateTime), now));
            foreach (KeyValuePair<int, float> pair in info.HangUpReward)
            {
                player.DemonBattleFieldHangUpReward.TryGetValue(pair.Key, out int count);
                player.DemonBattleFieldHangUpReward[pair.Key] = count + (int)(pair.Value * hours);
            }
            player.SetDemonBattleFieldHangUpRewardDirty();
            player.LastDemonBattlefieldHangUpRefreshTime = now;
        }

        int DebugMove(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerDebugMoveRequest request = (PlayerDebugMoveRequest)data;
            myGames.TryGetValue(connection.Account.Player.Id, out EcContainer game);
            EcEntity character = game?.GetEntity(request.CharacterId);
            if (character == null)
            {
                return ErrCode.GAME_ENTITY_NOT_EXIST;
            }
            // 动作实体：先推给客户端，再在这边执行，移到之后就结束
            EcEntity move = new EcEntity();
            move.Id = game.NewEntityId();
            ActionComponent action = new ActionComponent();
            action.ActionType = ActionType.Move;
            action.ApplyId = character.Id;
            move.AddComponent(action);
            ActionGridMoveComponent gridMove = new ActionGridMoveComponent();
            gridMove.Init(new List<Pos2d> { character.GridTransform.Pos, request.TargetPos });
            move.AddComponent(gridMove);
            connection.Push(MsgType.GAME_ENTITY_ADD, new GameEntityAddMsg { Entity = move });
            character.GetComponent<ActionAgentComponent>().StartAction(action);
            game.RemoveEntityImmediate(move.Id);
            connection.Push(MsgType.GAME_ENTITY_REMOVE, new GameEntityRemoveMsg { EntityId = move.Id });
            return ErrCode.Ok;
        }
    }
}
