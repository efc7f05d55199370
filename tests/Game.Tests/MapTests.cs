/*
 * Tests the map jobs: moving, stopping, switching maps, exploring, flying, landing, touching
 * stages and using furniture. The helpers read the client's current map container anew on each
 * use. They take the character as its only entity with a CharacterComponent and read actions from
 * its ActionAgentComponent. Most tests pump until that client-side state changes. Refusals go
 * through Rpc and check the code. ToWorld logs in and switches to the world before a test's own
 * steps.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map jobs through the client's Oper calls against the stand-in server.</summary>
    [Collection("Network")]
    public class MapTests : ServerTestBase
    {
        /// <summary>
        /// Re-read on each use, so after a switch it names the new map's container.
        /// </summary>
        static EcContainer Map => MeManager.Instance.CurrentMap.Container;

        /// <summary>
        /// Single throws unless exactly one entity holds a CharacterComponent.
        /// </summary>
        static EcEntity Me => Map.EntityDict.Values.Single(e => e.GetComponent<CharacterComponent>() != null);

        static ActionAgentComponent MyActions => Me.GetComponent<ActionAgentComponent>();

        /// <summary>
        /// Takes the first entity of that class id and throws if there is none.
        /// </summary>
        static EcEntity Find(int classId) => Map.EntityDict.Values.First(e => e.ClassId == classId);

        static void ToWorld(string account)
        {
            Assert.Equal(ErrCode.Ok, Login(account));
            OperPlayerSwitchMap.DoOperation(Map.Id, MapType.World);
            // CurrentMap can be null or still the home map while the switch is under way, so both
            // are checked.
            PumpUntil(() => MeManager.Instance.CurrentMap != null && MeManager.Instance.CurrentMap.Info.MapType == MapType.World);
        }

        [Fact]
        public void MoveAndStopOnTheHomeMap()
        {
            Assert.Equal(ErrCode.Ok, Login("map_move"));
            Vector3 start = Me.Transform.Position;

            OperPlayerMapMove.DoOperation(Map.Id, new List<Vector3> { start, new Vector3(100, 0, -2) }, 1);
            PumpUntil(() => MyActions.HasActionType(ActionType.Move));
            // The move action is an entity of its own, found by the id FindAction returns; its
            // component holds the path it follows.
            var move = Map.GetEntity(MyActions.FindAction(ActionType.Move)).GetComponent<ActionPathMoveComponent>();
            Assert.Equal(new List<Vector3> { start, new Vector3(100, 0, -2) }, move.Path);

            // Stopping puts the character at the stop position sent, not where the move had got
            // to.
            OperPlayerMapStop.DoOperation(Map.Id, new Vector3(1, 0, -2));
            PumpUntil(() => !MyActions.HasActionType(ActionType.Move));
            Assert.Equal(new Vector3(1, 0, -2), Me.Transform.Position);
            Assert.Empty(myErrors);
        }

        [Fact]
        public void MoveOnTheWorldFollowsItsLineGround()
        {
            ToWorld("map_line");

            OperPlayerMapMove.DoOperation(Map.Id, new List<Vector3> { Me.Transform.Position, new Vector3(25, 0, 0) }, 1);
            PumpUntil(() => MyActions.HasActionType(ActionType.Move));

            var move = Map.GetEntity(MyActions.FindAction(ActionType.Move)).GetComponent<ActionPathMoveComponent>();
            // The world start is the origin, and the path gains the line ground's corner at (10,
            // 0, 5) on its way to (25, 0, 0).
            Assert.Equal(new List<Vector3> { Vector3.zero, new Vector3(10, 0, 5), new Vector3(25, 0, 0) }, move.Path);
        }

        [Fact]
        public void SwitchMapGoesToTheWorldAndBackHome()
        {
            Assert.Equal(ErrCode.Ok, Login("map_switch"));
            long homeId = Map.Id;

            OperPlayerSwitchMap.DoOperation(homeId, MapType.World);
            PumpUntil(() => MeManager.Instance.CurrentMap != null && MeManager.Instance.CurrentMap.Info.MapType == MapType.World);
            // After the switch the client keeps only the world map, and the home's data is marked
            // inactive.
            Assert.Single(MeManager.Instance.MapDict);
            Assert.False(MeManager.MainPlayer.GetMapData(homeId).Active);
            Assert.Equal(1, Find(162).GetComponent<WorldStageComponent>().Area);
            Assert.Equal(2, Find(160).GetComponent<LevelComponent>().Level);

            OperPlayerSwitchMap.DoOperation(Map.Id, MapType.Home);
            PumpUntil(() => MeManager.Instance.CurrentMap != null && MeManager.Instance.CurrentMap.Info.MapType == MapType.Home);
            // Returning home gives back the same map id as before.
            Assert.Equal(homeId, Map.Id);
            Assert.Empty(myErrors);
        }

        [Fact]
        public void ExploreSpawnsStagesWhileItsActionPlays()
        {
            ToWorld("map_explore");
            // Counted before exploring, so the stage after the first `stages` ones in the
            // dictionary is taken as the spawned one.
            int stages = Map.EntityDict.Values.Count(e => e.ClassId == 162);
            int? result = null;

            OperPlayerWorldExplore.DoOperation(Map.Id, Me.Transform.Position, errCode => result = errCode);
            PumpUntil(() => result != null);

            Assert.Equal(ErrCode.Ok, result);
            Assert.True(MyActions.HasActionType(ActionType.WorldExplore));
            var spawned = Map.EntityDict.Values.Where(e => e.ClassId == 162).Skip(stages).Single();
            Assert.Equal(0, spawned.GetComponent<WorldStageComponent>().Area);
            // The spawned stage has area 0 and a level from 1 to 3.
            Assert.InRange(spawned.GetComponent<LevelComponent>().Level, 1, 3);
            // Pumps until the explore action has ended on its own.
            PumpUntil(() => !MyActions.HasActionType(ActionType.WorldExplore));
        }

        [Fact]
        public void LandWithoutAFlyIsRefused()
        {
            ToWorld("map_land");

            // Landing is refused when no fly is under way.
            Assert.Equal(ErrCode.MAP_ACTION_DISCARD, Rpc(ReqType.PLAYER_WORLD_LAND, new PlayerStageLandRequest { MapId = Map.Id, Pos = Vector3.zero }));
        }

        [Fact]
        public void MoveDuringAFlyIsRefusedByTheStateMutex()
        {
            ToWorld("map_mutex");
            // The fly must be running before the move request for the mutex to refuse it.
            OperPlayerWorldFly.DoOperation(Map.Id, Vector3.zero);
            PumpUntil(() => MyActions.HasActionType(ActionType.WorldFly));

            var request = new PlayerMapMoveRequest { MapId = Map.Id, Path = new List<Vector3> { Vector3.zero, Vector3.one }, MoveMask = 1 };
            Assert.Equal(ErrCode.MAP_MOVE_ACTION_DISCARD, Rpc(ReqType.PLAYER_MAP_MOVE, request));
        }

        [Fact]
        public void TouchGivesTheStageAwardAndEndsTheStage()
        {
            ToWorld("map_touch");
            OperPlayerWorldExplore.DoOperation(Map.Id, Me.Transform.Position, null);
            // The null callback is allowed; the test waits for the second stage entity instead.
            PumpUntil(() => Map.EntityDict.Values.Count(e => e.ClassId == 162) == 2);
            var stage = Map.EntityDict.Values.Last(e => e.ClassId == 162);
            int stones = MeManager.MainPlayer.GetItemAmount(101);
            PlayerAwardMsg award = null;
            // True only for a world-stage award message, which it stores; other awards leave award
            // null.
            AwardManager.AwardDel handler = msg => msg.SourceData.SourceOperate == SourceOperate.WorldStageAward && (award = msg) != null;
            AwardManager.Instance.RegisterHandler(handler);
            try
            {
                OperPlayerStageTouch.DoOperation(Map.Id, stage.Id);
                // Waits for both the award and the stage entity's removal from the map.
                PumpUntil(() => award != null && Map.GetEntity(stage.Id) == null);
            }
            finally
            {
                // The finally removes the handler even when the pump fails, so it stays off the
                // manager after this test.
                AwardManager.Instance.RemoveHandler(handler);
            }

            // The stage award adds 2 of item 101.
            Assert.Equal(stones + 2, MeManager.MainPlayer.GetItemAmount(101));
        }

        [Fact]
        public void StageInALockedAreaIsNotActive()
        {
            ToWorld("map_locked");

            // The first stage of class 162 lies in a locked area, so the touch is refused.
            Assert.Equal(ErrCode.WORLD_STAGE_NOT_ACTIVED, Rpc(ReqType.PLAYER_STAGE_TOUCH, new PlayerStageTouchRequest { MapId = Map.Id, EntityId = Find(162).Id }));
        }

        [Fact]
        public void StageWhoseConditionsTheCharacterMissesIsRefused()
        {
            ToWorld("map_condition");

            // Stage class 163 asks for a higher level than the new character has.
            Assert.Equal(ErrCode.PLAYER_LEVEL_NOT_ENOUGH, Rpc(ReqType.PLAYER_STAGE_TOUCH, new PlayerStageTouchRequest { MapId = Map.Id, EntityId = Find(163).Id }));
        }

        [Fact]
        public void UseFurnitureGivesTheHomeAwardOverTheUseTime()
        {
            Assert.Equal(ErrCode.Ok, Login("map_furniture"));
            var bed = Find(7001);
            var home = Map.RootEntity.GetComponent<HomeComponent>();
            float time = home.Info.GetHomeAwardInfo(HomeBehaviour.Rest).AwardInterval;
            // Expected money is the current amount plus one Rest award interval's HomeAward,
            // truncated to int.
            int gold = MeManager.MainPlayer.GetItemAmount(Const.MoneyId) + (int)HomeFormula.HomeAward(HomeBehaviour.Rest, 1, time, home.PropDict);
            var results = new List<int>();

            OperPlayerUseFurniture.DoOperation(Map.Id, bed.Id, HomeBehaviour.Rest, results.Add);
            // The second use, sent while the first runs, is refused with its discard code.
            OperPlayerUseFurniture.DoOperation(Map.Id, bed.Id, HomeBehaviour.Rest, results.Add);
            PumpUntil(() => results.Count == 2);
            Assert.Equal(new List<int> { ErrCode.Ok, ErrCode.MAP_USE_FURNITURE_ACTION_DISCARD }, results);
            Assert.True(MyActions.HasActionType(ActionType.UsingFurniture));

            // The award must be positive over the 1000 start for the wait below to mean anything.
            Assert.True(gold > 1000);
            // The money reaching the expected sum ends the use action.
            PumpUntil(() => MeManager.MainPlayer.GetItemAmount(Const.MoneyId) == gold);
            Assert.False(MyActions.HasActionType(ActionType.UsingFurniture));
        }
    }
}
