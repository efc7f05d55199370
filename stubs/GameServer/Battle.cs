// Stand-in for the game's server: the least battle that the client's playback needs. Build makes the game
// container StageInfo.GameId (ContainerManager, EntityManager): the root (id 1) with the StageId, the player's
// battle character (PlayerSpawner.CharacterClassId, 3100) on faction 1 at the game's first entry, with the
// props, element and equips of GamePlayerInfo and its main and active skills, and the stage's monsters
// (StageInfo.Monsters at StageInfo.Level + LevelAdd); every character also holds its prefab's SkillAgent
// skills (3100: a basic attack) and waits BattleFormula.CalcRoundInterval on the RoundDriver. Run plays it
// on this copy, one character's turn a GameRoundMsg: NewRound, the first skill that
// SkillAgentComponent.FindUsableSkills gives, on the first enemy, with the damage of BattleFormula.Damage
// (the skill's first hit); a target at 0 HP leaves the game; the turn ends with the character's next time
// on the RoundDriver. A step is a message that the client's handlers apply (GameStepMsg.MsgType:
// GAME_MODIFACTION_RUN, GAME_ENTITY_ADD or GAME_ENTITY_REMOVE; Data: its NetMessageRegister body; Time:
// seconds from the turn's start, in order), applied here the same way. The last turn ends with
// GameEndModifaction: one side is gone, or MaxRound turns have passed (a loss, no winner).
// Left out: movement and ranges (every skill reaches), AI choice, hit entities and scopes, statuses (the die
// status, passive skill statuses), manual play (2014) and fast-forward (2015).
using System.Collections.Generic;
using Common;
using GodNetClient;

namespace GameServer
{
    public static class Battle
    {
        public const int PlayerFaction = 1;
        /// <summary>回合上限，过了算输</summary>
        public const int MaxRound = 60;

        public static EcContainer Build(Player player, StageInfo stage, long gameId)
        {
            EcContainer game = new EcContainer();
            game.ClassId = stage.GameId;
            game.Id = gameId;
            game.BindInfos();
            EcEntity root = EntityManager.Instance.InstantiateEntity(game.Info.RootEntityClassId);
            root.Id = Const.RootEntityId;
            game.AddEntity(root);
            GameComponent gameComp = root.GetComponent<GameComponent>();
            gameComp.StageId = stage.Id;

            GamePlayerInfo info = new GamePlayerInfo(player, 0, 0, PlayerFaction, 0);
            FactionInfo entry = (stage.FactionInfoList ?? gameComp.Info.FactionInfoList).Find(f => f.Faction == PlayerFaction);
            EcEntity me = Spawn(game, gameComp.PlayerSpawn.Info.CharacterClassId, PlayerFaction, player.Level, entry.EntryPosList[0], entry.EntryDirList[0]);
            me.GetComponent<CharacterComponent>().Init(player.Id, player.Name, player.Profession, player.Icon, player.Jingjie);
            me.GetComponent<PropComponent>().Init(info.CalcProps(), info.GetElementType());
            me.GetComponent<EquipAgentComponent>().Init(info.Equips);
            List<ItemData> skills = info.GetActiveSkillItems();
            skills.Insert(0, info.GetMainSkillItem());
            SkillAgentComponent agent = me.GetComponent<SkillAgentComponent>();
            foreach (ItemData skill in skills.FindAll(s => s != null))
            {
                agent.EquipSkill(agent.SkillDatas.Count, SkillManager.Instance.GetInfo(skill.Id).EcEntityId, skill.GetParam<ItemParamSkill>());
            }
            foreach (GameMonsterInfo monster in stage.Monsters)
            {
                Spawn(game, monster.Id, monster.Faction, stage.Level + monster.LevelAdd, monster.Pos, monster.Rot);
            }

            game.Start();
            foreach (BattleComponent battle in gameComp.BattleList)
            {
                RoundRuntimeData data = new RoundRuntimeData();
                data.EntityId = battle.Entity.Id;
                data.NextTime = BattleFormula.CalcRoundInterval(battle.PropComponent.FinalProps);
                gameComp.RoundDriver.InsertData(data);
            }
            return game;
        }

        static EcEntity Spawn(EcContainer game, int classId, int faction, float level, Pos2d pos, Direction dir)
        {
            EcEntity entity = EntityManager.Instance.InstantiateEntity(classId);
            entity.Id = game.NewEntityId();
            entity.GetComponent<LevelComponent>().Init(level);
            entity.GetComponent<BattleComponent>().Init(faction);
            entity.GridTransform.Pos = pos;
            entity.GridTransform.Direction = dir;
            SkillAgentComponent agent = entity.GetComponent<SkillAgentComponent>();
            foreach (SkillData skill in agent.Info.SkillDatas)
            {
                agent.EquipSkill(agent.SkillDatas.Count, skill.SkillClassId, skill.Param);
            }
            game.AddEntity(entity);
            return entity;
        }

        /// <summary>打到一方没人或过了回合上限；回合放进 rounds，返回胜方阵营（上限时为 0）</summary>
        public static int Run(EcContainer game, List<GameRoundMsg> rounds)
        {
            GameComponent gameComp = game.RootEntity.GetComponent<GameComponent>();
            RoundDriverComponent driver = gameComp.RoundDriver;
            while (true)
            {
                GameRoundMsg round = new GameRoundMsg();
                rounds.Add(round);
                RoundRuntimeData data = driver.CurData;
                EcEntity actor = game.GetEntity(data.EntityId);
                BattleComponent battle = actor.GetComponent<BattleComponent>();
                NewRoundModifaction newRound = new NewRoundModifaction();
                newRound.EntityId = actor.Id;
                newRound.EntityRound = actor.GetComponent<RoundComponent>().Round + 1;
                newRound.GlobalRound = rounds.Count;
                Step(game, round, 0, MsgType.GAME_MODIFACTION_RUN, newRound);

                float time = 0;
                List<int> usable = battle.SkillAgent.FindUsableSkills();
                BattleComponent target = gameComp.BattleList.Find(b => b.Faction != battle.Faction);
                if (usable.Count > 0 && target != null)
                {
                    time = UseSkill(game, round, battle, usable[0], target);
                }
                RemoveRoundData(game, round, time, actor.Id);
                AddRoundDataModifaction add = new AddRoundDataModifaction();
                add.EntityId = Const.RootEntityId;
                add.Data = new RoundRuntimeData();
                add.Data.EntityId = actor.Id;
                add.Data.PreTime = data.NextTime;
                add.Data.NextTime = data.NextTime + BattleFormula.CalcRoundInterval(battle.PropComponent.FinalProps);
                Step(game, round, time, MsgType.GAME_MODIFACTION_RUN, add);

                bool players = gameComp.BattleList.Exists(b => b.Faction == PlayerFaction);
                BattleComponent enemy = gameComp.BattleList.Find(b => b.Faction != PlayerFaction);
                if (players && enemy != null && rounds.Count < MaxRound)
                {
                    continue;
                }
                GameEndModifaction end = new GameEndModifaction();
                end.EntityId = Const.RootEntityId;
                end.WinFaction = enemy == null ? PlayerFaction : players ? 0 : enemy.Faction;
                Step(game, round, time, MsgType.GAME_MODIFACTION_RUN, end);
                return end.WinFaction;
            }
        }

        /// <summary>技能打到目标身上，目标没血就离场；返回这一回合的时长</summary>
        static float UseSkill(EcContainer game, GameRoundMsg round, BattleComponent source, int index, BattleComponent target)
        {
            SkillData skillData = source.SkillAgent.GetSkillData(index);
            EcEntity skill = EntityManager.Instance.InstantiateEntity(skillData.SkillClassId);
            skill.Id = game.NewEntityId();
            SkillComponent skillComp = skill.GetComponent<SkillComponent>();
            skillComp.SourceInfo = skillData.SourceInfo;
            skillComp.TargetId = target.Entity.Id;
            skillComp.TargetPos = target.GridTransform.Pos;
            skillComp.SkillIndex = index;
            skill.GridTransform.Direction = Pos2d.LookDirection(source.GridTransform.Pos, target.GridTransform.Pos);
            Step(game, round, 0, MsgType.GAME_ENTITY_ADD, new GameEntityAddMsg { Entity = skill });

            HitCfg hitCfg = skillData.SkillCompInfo.HitList[0];
            HitComponentInfo hit = skillData.HitInfoList[0];
            EcEntity damage = EntityManager.Instance.InstantiateEntity(hit.DamageId);
            damage.Id = game.NewEntityId();
            DamageComponent damageComp = damage.GetComponent<DamageComponent>();
            damageComp.SourceInfo = skillData.SourceInfo;
            damageComp.SkillId = skill.Id;
            damageComp.TargetId = target.Entity.Id;
            damageComp.Pos = target.GridTransform.Pos;
            damageComp.DamageValue = BattleFormula.Damage(skillData.Props, skillData.SkillCompInfo.ElementType, target.PropComponent.FinalProps,
                target.PropComponent.ElementType, hit.DamageProp, out damageComp.Crit, out damageComp.Block);
            Step(game, round, hitCfg.Delay, MsgType.GAME_ENTITY_ADD, new GameEntityAddMsg { Entity = damage });
            float time = hitCfg.Delay + damageComp.Info.Duration;
            Step(game, round, time, MsgType.GAME_ENTITY_REMOVE, new GameEntityRemoveMsg { EntityId = damage.Id });
            if (target.Hp <= 0)
            {
                RemoveRoundData(game, round, time, target.Entity.Id);
                Step(game, round, time, MsgType.GAME_ENTITY_REMOVE, new GameEntityRemoveMsg { EntityId = target.Entity.Id });
            }
            time = System.Math.Max(time, skillComp.Info.Duration);
            Step(game, round, time, MsgType.GAME_ENTITY_REMOVE, new GameEntityRemoveMsg { EntityId = skill.Id });
            return time;
        }

        static void RemoveRoundData(EcContainer game, GameRoundMsg round, float time, int entityId)
        {
            RemoveRoundDataModifaction remove = new RemoveRoundDataModifaction();
            remove.EntityId = Const.RootEntityId;
            remove.RoundEntityId = entityId;
            Step(game, round, time, MsgType.GAME_MODIFACTION_RUN, remove);
        }

        /// <summary>记下一步（客户端的处理函数照样执行），再在这边的容器上执行</summary>
        static void Step(EcContainer game, GameRoundMsg round, float time, int msgType, MySerializable msg)
        {
            GameStepMsg step = new GameStepMsg();
            step.MsgType = msgType;
            step.Data = SerializeUtils.SerializeSafe(msg);
            step.Time = time;
            round.StepList.Add(step);
            if (msg is EcModifaction)
            {
                game.RunModifaction((EcModifaction)msg);
            }
            else if (msg is GameEntityAddMsg)
            {
                game.AddEntity(((GameEntityAddMsg)msg).Entity);
            }
            else
            {
                game.RemoveEntityImmediate(((GameEntityRemoveMsg)msg).EntityId);
            }
        }
    }
}
