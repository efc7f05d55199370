// Stand-in for the game's server: the map requests, applied to the player's map containers (MapFactory)
// with the rules of Common; each change goes to the client (MAP_ENTITY_ADD/REMOVE, MAP_MODIFACTION_RUN)
// before the server's copy runs it, so both copies run it alike.
// Move (2021) starts an ActionPathMove along the path of the map's ground (line navigation on a
// LineGround, else the ground's own); stop (2022) ends it at the stop position. Switch map (2012) leaves
// the active map (PLAYER_MAP_DEACTIVE, MAP_LEAVE) and enters the other as the login does. Fly, explore and
// land (2011/2008/2013) start the profession's action entities when the character's ActionAgentComponent
// lets them (CanStart; a land also needs a fly, which it ends); explore spawns, in each unlocked area
// that has AreaExploreSpawnInfos, Amount stages by the SpawnInfo's weights at a level between its min
// and max. Touch, battle and stage (2010/2009/2026) need an active world stage whose state behaviour is
// of that kind and whose conditions the character meets. A touch ends the state at once; a battle plays
// the StageBattleInfo's game (Battle) and a stage plays its StageIdList stage as 2001 does (PlayStage),
// and a win ends the state. Ending a state applies its results: the rolls of their reward rules
// (WorldStageAward, or AsGameEnd after a battle), area unlocks and state updates; then the stage takes
// its next state, or goes when DestroyOnEnd and none is left. Furniture use (2006) runs the furniture's
// character action for one AwardInterval of the home's HomeAwardInfo, then gives HomeFormula.HomeAward
// of each award item over that time with the home's props (HomeStudy). The home edit (2018) removes,
// moves and adds furniture entities.
// Left out: movement validation; how long explore and land play (they end after ActionTime); the world's
// position-to-area grid (explore spawns around the explorer); the furniture's own action and the end-use
// action and request (2007); the StageResult kinds the data does not use (spawn, destroy, dynamic
// awards); the award bag (BagItems); the start checks and cost of a world stage's StageInfo (the world
// stage is its gate); checks on what the home edit places.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using UnityEngine;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>探索、降落的动作播放多久（秒）</summary>
        const float ActionTime = 1f;
        /// <summary>探索出的关卡离探索者多远</summary>
        const float ExploreDistance = 3f;

        partial void AddMapHandlers()
        {
            myHandlers.Add(ReqType.PLAYER_MAP_MOVE, MapMove);
            myHandlers.Add(ReqType.PLAYER_MAP_STOP, MapStop);
            myHandlers.Add(ReqType.PLAYER_SWITCH_MAP, SwitchMap);
            myHandlers.Add(ReqType.PLAYER_WORLD_EXPLORE, WorldExplore);
            myHandlers.Add(ReqType.PLAYER_WORLD_FLY, WorldFly);
            myHandlers.Add(ReqType.PLAYER_WORLD_LAND, WorldLand);
            myHandlers.Add(ReqType.PLAYER_STAGE_TOUCH, StageTouch);
            myHandlers.Add(ReqType.PLAYER_STAGE_BATTLE, StageBattle);
            myHandlers.Add(ReqType.PLAYER_STAGE_STAGE, StageStage);
            myHandlers.Add(ReqType.PLAYER_USE_FURNITURE, UseFurniture);
            myHandlers.Add(ReqType.PLAYER_HOME_FURNITURE_EDIT, HomeFurnitureEdit);
        }

        /// <summary>玩家激活中、根实体带 rootType 组件的地图；否则为 null</summary>
        static EcContainer ActiveMap(Connection connection, long mapId, Type rootType)
        {
            PlayerMapData mapData = connection.Account.Player.GetMapData(mapId);
            EcContainer map = mapData != null && mapData.Active ? connection.Account.Maps[mapId] : null;
            return map != null && map.RootEntity.GetComponent(rootType) != null ? map : null;
        }

        /// <summary>地图里玩家自己的角色</summary>
        static EcEntity MapCharacter(EcContainer map, Player player)
        {
            return map.EntityDict.Values.First(e => e.GetComponent<CharacterComponent>()?.PlayerId == player.Id);
        }

        static void MapPush(Account account, int msgType, MySerializable msg)
        {
            if (account.Connection != null)
            {
                account.Connection.Push(msgType, msg);
            }
        }

        /// <summary>加入实体：先推给客户端，再加入服务器的容器</summary>
        static void MapSpawn(Account account, EcContainer map, EcEntity entity)
        {
            MapPush(account, MsgType.MAP_ENTITY_ADD, new MapEntityAddMsg { ContainerId = map.Id, Entity = entity });
            map.AddEntity(entity);
        }

        static void MapRemove(Account account, EcContainer map, int entityId, MySerializable userData = null)
        {
            MapPush(account, MsgType.MAP_ENTITY_REMOVE, new MapEntityRemoveMsg { ContainerId = map.Id, EntityId = entityId, UserData = userData });
            map.RemoveEntityImmediate(entityId, userData);
        }

        static void MapModify(Account account, EcContainer map, EcModifaction modifaction)
        {
            MapPush(account, MsgType.MAP_MODIFACTION_RUN, new MapModifactionMsg { ContainerId = map.Id, Modifaction = modifaction });
            map.RunModifaction(modifaction);
        }

        /// <summary>角色的新动作实体（classId 的原型），尚未开始</summary>
        static EcEntity NewAction(EcContainer map, int classId)
        {
            EcEntity action = EntityManager.Instance.InstantiateEntity(classId);
            action.Id = map.NewEntityId();
            return action;
        }

        /// <summary>角色开始动作：正在走的路先停在当前位置，动作推给客户端后在服务器的副本上开始</summary>
        static void MapAct(Account account, EcContainer map, EcEntity character, EcEntity action)
        {
            ActionAgentComponent agent = character.GetComponent<ActionAgentComponent>();
            int moveId = agent.FindAction(ActionType.Move);
            if (moveId >= 0)
            {
                MapRemove(account, map, moveId, (Vector3w)character.Transform.Position);
            }
            action.GetComponent<ActionComponent>().ApplyId = character.Id;
            MapPush(account, MsgType.MAP_ENTITY_ADD, new MapEntityAddMsg { ContainerId = map.Id, Entity = action });
            agent.StartAction(action.GetComponent<ActionComponent>());
        }

        /// <summary>seconds 秒后结束仍在的动作实体，再做 onEnd</summary>
        void MapEndLater(Account account, EcContainer map, EcEntity action, float seconds, Action onEnd = null)
        {
            Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(task =>
            {
                lock (myLock)
                {
                    if (map.GetEntity(action.Id) == action)
                    {
                        MapRemove(account, map, action.Id);
                        onEnd?.Invoke();
                    }
                }
            });
        }

        int MapMove(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerMapMoveRequest request = (PlayerMapMoveRequest)data;
            EcContainer map = ActiveMap(connection, request.MapId, typeof(GroundComponent));
            if (map == null)
            {
                return ErrCode.MAP_NOT_EXIST;
            }
            EcEntity character = MapCharacter(map, connection.Account.Player);
            if (!character.GetComponent<ActionAgentComponent>().CanStart(ActionType.Move))
            {
                return ErrCode.MAP_MOVE_ACTION_DISCARD;
            }
            GroundComponent ground = map.RootEntity.GetComponent<LineGroundComponent>() ?? map.RootEntity.GetComponent<GroundComponent>();
            ActionComponent action = new ActionComponent();
            action.Init(ActionType.Move);
            ActionPathMoveComponent pathMove = new ActionPathMoveComponent();
            pathMove.Init(ground.CalcPath(request.Path[0], request.Path[request.Path.Count - 1]), Const.WorldMoveSpeed, request.MoveMask, -1, true);
            pathMove.StartTime = TimeManager.Instance.GetTime();
            EcEntity move = new EcEntity { Id = map.NewEntityId() };
            move.AddComponent(action);
            move.AddComponent(pathMove);
            MapAct(connection.Account, map, character, move);
            return ErrCode.Ok;
        }

        int MapStop(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerMapStopRequest request = (PlayerMapStopRequest)data;
            EcContainer map = ActiveMap(connection, request.MapId, typeof(GroundComponent));
            if (map == null)
            {
                return ErrCode.MAP_NOT_EXIST;
            }
            int moveId = MapCharacter(map, connection.Account.Player).GetComponent<ActionAgentComponent>().FindAction(ActionType.Move);
            if (moveId >= 0)
            {
                MapRemove(connection.Account, map, moveId, (Vector3w)request.StopPos);
            }
            return ErrCode.Ok;
        }

        int SwitchMap(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerSwitchMapRequest request = (PlayerSwitchMapRequest)data;
            PlayerMapData source = connection.Account.Player.GetMapData(request.SourceMapId);
            if (source == null || !source.Active)
            {
                return ErrCode.PLAYER_NOT_IN_SOURCE_MAP;
            }
            if (source.MapType == request.TargetMapType)
            {
                return ErrCode.PLAYER_SOURCE_TARGET_MAP_SAME_TYPE;
            }
            if (ContainerManager.Instance.GetInfo(Const.GetMapDefClassId(request.TargetMapType)) == null)
            {
                return ErrCode.MAP_NOT_EXIST;
            }
            connection.Account.Player.DeActiveMap(source);
            connection.Push(MsgType.PLAYER_MAP_DEACTIVE, new LongData { Val = source.MapId });
            connection.Push(MsgType.MAP_LEAVE, new LongData { Val = source.MapId });
            EnterMap(connection.Account, request.TargetMapType);
            return ErrCode.Ok;
        }

        int WorldExplore(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerWorldExploreRequest request = (PlayerWorldExploreRequest)data;
            Account account = connection.Account;
            int errCode = CheckWorldAction(connection, request.MapId, ActionType.WorldExplore, out EcContainer map, out EcEntity character);
            if (errCode != ErrCode.Ok)
            {
                return errCode;
            }
            EcEntity explore = NewAction(map, ProfessionManager.Instance.GetInfo(account.Player.Profession).ExploreAction);
            MapAct(account, map, character, explore);
            List<SpawnInfo> spawnInfos = map.RootEntity.GetComponent<StageSpawnerComponent>().Info.AreaExploreSpawnInfos;
            for (int area = 0; area < spawnInfos.Count; area++)
            {
                for (int i = 0; map.RootEntity.GetComponent<AreaAgentComponent>().IsAreaUnlocked(area) && i < spawnInfos[area].Amount; i++)
                {
                    Vector3 pos = request.Pos + Quaternion.AngleAxis(RandomUtils.Range(0f, 360f), Vector3.up) * Vector3.forward * ExploreDistance;
                    EcEntity stage = MapFactory.NewEntity(map, spawnInfos[area].Selector.Select(), pos, Quaternion.identity);
                    stage.GetComponent<WorldStageComponent>().Area = area;
                    stage.GetComponent<LevelComponent>().Init(RandomUtils.Range(spawnInfos[area].RandomEntityLevelMin, spawnInfos[area].RandomEntityLevelMax + 1));
                    MapSpawn(account, map, stage);
                }
            }
            MapEndLater(account, map, explore, ActionTime);
            return ErrCode.Ok;
        }

        int WorldFly(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerWorldFlyRequest request = (PlayerWorldFlyRequest)data;
            Account account = connection.Account;
            int errCode = CheckWorldAction(connection, request.MapId, ActionType.WorldFly, out EcContainer map, out EcEntity character);
            if (errCode != ErrCode.Ok)
            {
                return errCode;
            }
            EcEntity fly = NewAction(map, ProfessionManager.Instance.GetInfo(account.Player.Profession).FlyAction);
            fly.GetComponent<ActionWorldFlyComponent>().Init(request.Pos + map.RootEntity.GetComponent<WorldComponent>().Info.FlyOffset);
            MapAct(account, map, character, fly);
            return ErrCode.Ok;
        }

        int WorldLand(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerStageLandRequest request = (PlayerStageLandRequest)data;
            Account account = connection.Account;
            int errCode = CheckWorldAction(connection, request.MapId, ActionType.WorldLand, out EcContainer map, out EcEntity character);
            if (errCode != ErrCode.Ok)
            {
                return errCode;
            }
            ActionAgentComponent agent = character.GetComponent<ActionAgentComponent>();
            if (!agent.HasActionType(ActionType.WorldFly))
            {
                return ErrCode.MAP_ACTION_DISCARD;
            }
            MapRemove(account, map, agent.FindAction(ActionType.WorldFly));
            EcEntity land = NewAction(map, ProfessionManager.Instance.GetInfo(account.Player.Profession).LandAction);
            land.GetComponent<ActionWorldLandComponent>().Init(request.Pos);
            MapAct(account, map, character, land);
            MapEndLater(account, map, land, ActionTime);
            return ErrCode.Ok;
        }

        /// <summary>世界地图上的角色开始 type 动作之前：地图在、状态互斥允许时为 Ok</summary>
        static int CheckWorldAction(Connection connection, long mapId, ActionType type, out EcContainer map, out EcEntity character)
        {
            character = null;
            map = ActiveMap(connection, mapId, typeof(WorldComponent));
            if (map == null)
            {
                return ErrCode.WORLD_COMPONENT_NOT_EXIST;
            }
            character = MapCharacter(map, connection.Account.Player);
            return character.GetComponent<ActionAgentComponent>().CanStart(type) ? ErrCode.Ok : ErrCode.MAP_ACTION_DISCARD;
        }

        /// <summary>世界关卡在、已激活、当前状态的行为是 behaviourType、角色满足条件时为 Ok</summary>
        static int CheckWorldStage(Connection connection, long mapId, int entityId, Type behaviourType, int notBehaviour, out EcContainer map, out EcEntity stage)
        {
            map = ActiveMap(connection, mapId, typeof(WorldComponent));
            stage = map?.GetEntity(entityId);
            WorldStageComponent worldStage = stage?.GetComponent<WorldStageComponent>();
            if (worldStage == null)
            {
                return ErrCode.WORLD_STAGE_NOT_EXIST;
            }
            if (!worldStage.IsActive())
            {
                return ErrCode.WORLD_STAGE_NOT_ACTIVED;
            }
            if (!behaviourType.IsInstanceOfType(worldStage.GetStateBehaviourComponent().Item1))
            {
                return notBehaviour;
            }
            EcEntity character = MapCharacter(map, connection.Account.Player);
            character.GetComponent<LevelComponent>().Level = connection.Account.Player.Level;
            return worldStage.CheckCondition(character) ? ErrCode.Ok : ErrCode.PLAYER_LEVEL_NOT_ENOUGH;
        }

        /// <summary>关卡当前状态完成：结算各结果（奖励以 source 发出），进入下一状态；DestroyOnEnd 且没有下一状态时移走</summary>
        static PlayerAwardMsg FinishStage(Account account, EcContainer map, EcEntity stage, AwardSourceData source)
        {
            WorldStageComponent worldStage = stage.GetComponent<WorldStageComponent>();
            List<int> ruleIds = new List<int>();
            foreach (StageCompCfg cfg in worldStage.GetCurStateInfo().Results)
            {
                EcComponent result = stage.ComponentList.Find(c => c.GetType().Name == "Stage" + cfg.CompType + "Component");
                if (result is StageResultAwardComponent award)
                {
                    ruleIds.AddRange(award.Info.AwardInfos[cfg.CompIndex].RuleIds);
                }
                else if (result is StageResultUnlockAreaComponent unlock)
                {
                    MapModify(account, map, new AreaUnlockModifaction { EntityId = Const.RootEntityId, Area = unlock.Info.Area });
                }
                else if (result is StageResultStateUpdateComponent update)
                {
                    update.DataList.ForEach(d => MapModify(account, map, new StageStateUpdateModifaction { EntityId = d.Id, State = d.State }));
                }
            }
            if (worldStage.Info.AutoNextState && worldStage.Info.DestroyOnEnd && worldStage.State + 1 >= worldStage.Info.StateInfos.Count)
            {
                MapRemove(account, map, stage.Id);
            }
            else if (worldStage.Info.AutoNextState)
            {
                MapModify(account, map, new StageStateUpdateModifaction { EntityId = stage.Id, State = worldStage.State + 1 });
            }
            return Awards.Give(account, Awards.Roll(account.Player, ruleIds), source);
        }

        int StageTouch(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerStageTouchRequest request = (PlayerStageTouchRequest)data;
            int errCode = CheckWorldStage(connection, request.MapId, request.EntityId, typeof(StageBehTouchComponent), ErrCode.WORLD_STAGE_NOT_TOUCHABLE, out EcContainer map, out EcEntity stage);
            if (errCode == ErrCode.Ok)
            {
                FinishStage(connection.Account, map, stage, Awards.Source(SourceOperate.WorldStageAward));
            }
            return errCode;
        }

        /// <summary>世界关卡的战斗：按 StageBattleInfo 开一局（Battle）并打完，推送开始、各回合、奖励与结果；赢了结算关卡</summary>
        int StageBattle(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerStageBattleRequest request = (PlayerStageBattleRequest)data;
            Account account = connection.Account;
            int errCode = CheckWorldStage(connection, request.MapId, request.EntityId, typeof(StageBehBattleComponent), ErrCode.WORLD_STAGE_NOT_BATTLEABLE, out EcContainer map, out EcEntity stage);
            if (errCode != ErrCode.Ok)
            {
                return errCode;
            }
            (EcComponent behaviour, int index) = stage.GetComponent<WorldStageComponent>().GetStateBehaviourComponent();
            StageBattleInfo info = ((StageBehBattleComponent)behaviour).Info.BattleInfoList[index];
            StageInfo stageInfo = new StageInfo { GameId = info.GameClassId, Level = info.Level.GetLevel(stage), Monsters = info.MonsterInfos };
            PlayGame(account, stageInfo, (game, winFaction, roundCount) =>
            {
                AsGameEnd source = new AsGameEnd { SourceOperate = SourceOperate.GameEnd, GameId = game.Id };
                bool win = winFaction == Battle.PlayerFaction;
                PlayerAwardMsg award = win ? FinishStage(account, map, stage, source) : Awards.Give(account, info.FaildReward, source);
                account.Connection?.Push(MsgType.PLAYER_GAME_RESULT, new GameResultMsg { GameClassId = game.ClassId, GameId = game.Id, Win = win, WinFaction = winFaction, Round = roundCount, AwardList = award.DataList });
            });
            return ErrCode.Ok;
        }

        /// <summary>世界关卡的关卡：照 2001 打 StageIdList 里的这一关（PlayStage），通关了结算关卡</summary>
        int StageStage(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerStageStageRequest request = (PlayerStageStageRequest)data;
            int errCode = CheckWorldStage(connection, request.MapId, request.EntityId, typeof(StageBehStageComponent), ErrCode.WORLD_STAGE_NOT_BATTLEABLE, out EcContainer map, out EcEntity stage);
            if (errCode != ErrCode.Ok)
            {
                return errCode;
            }
            (EcComponent behaviour, int index) = stage.GetComponent<WorldStageComponent>().GetStateBehaviourComponent();
            StageInfo info = StageManager.Instance.GetInfo(((StageBehStageComponent)behaviour).Info.StageIdList[index]);
            PlayStage(connection.Account, info, () => FinishStage(connection.Account, map, stage, Awards.Source(SourceOperate.WorldStageAward)));
            return ErrCode.Ok;
        }

        int UseFurniture(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerUseFurnitureRequest request = (PlayerUseFurnitureRequest)data;
            Account account = connection.Account;
            EcContainer map = ActiveMap(connection, request.MapId, typeof(HomeComponent));
            if (map == null)
            {
                return ErrCode.HOME_COMPONENT_NOT_EXIST;
            }
            HomeComponent home = map.RootEntity.GetComponent<HomeComponent>();
            HomeAwardInfo awardInfo = home.Info.GetHomeAwardInfo(request.HomeBehaviour);
            HomeActionFurnitureComponent furniture = map.GetEntity(request.FurnitureId)?.GetComponent<HomeActionFurnitureComponent>();
            if (furniture == null || !furniture.Info.HasBehaviour(request.HomeBehaviour) || awardInfo == null)
            {
                return ErrCode.HOME_FURNITURE_NOT_EXIST;
            }
            FurnitureBehaviourInfo behaviour = furniture.Info.GetBehaviourInfo(request.HomeBehaviour);
            EcEntity character = MapCharacter(map, account.Player);
            if (!character.GetComponent<ActionAgentComponent>().CanStart(behaviour.CharacterActionId))
            {
                return ErrCode.MAP_USE_FURNITURE_ACTION_DISCARD;
            }
            EcEntity use = NewAction(map, behaviour.CharacterActionId);
            use.GetComponent<ActionUseFurnitureComponent>().Init(request.FurnitureId, 0, behaviour.CharacterEndActionId);
            MapAct(account, map, character, use);
            MapEndLater(account, map, use, awardInfo.AwardInterval, () => Awards.Give(account,
                awardInfo.AwardItemFactors.Select(pair => new KeyValuePair<int, int>(pair.Key, (int)HomeFormula.HomeAward(request.HomeBehaviour, pair.Value, awardInfo.AwardInterval, home.PropDict))),
                Awards.Source(SourceOperate.HomeStudy)));
            return ErrCode.Ok;
        }

        int HomeFurnitureEdit(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerHomeFurnitureEditRequest request = (PlayerHomeFurnitureEditRequest)data;
            Account account = connection.Account;
            EcContainer map = ActiveMap(connection, request.MapId, typeof(HomeComponent));
            if (map == null)
            {
                return ErrCode.HOME_COMPONENT_NOT_EXIST;
            }
            IEnumerable<int> ids = request.RemoveInfos.Select(info => info.EntityId).Concat(request.MoveInfos.Select(info => info.EntityId));
            if (ids.Any(id => map.GetEntity(id)?.GetComponent<HomeFurnitureComponent>() == null) || request.AddInfos.Any(info => HomeFurnitureManager.Instance.GetInfo(info.ClassId) == null))
            {
                return ErrCode.HOME_FURNITURE_NOT_EXIST;
            }
            request.RemoveInfos.ForEach(info => MapRemove(account, map, info.EntityId));
            request.MoveInfos.ForEach(info => map.GetEntity(info.EntityId).Transform.Position = info.Pos);
            request.AddInfos.ForEach(info => MapSpawn(account, map, MapFactory.NewEntity(map, info.ClassId, info.Pos, Quaternion.identity)));
            return ErrCode.Ok;
        }
    }
}
