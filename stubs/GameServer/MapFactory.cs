// Stand-in for the game's server: a player's map container, built from the EC data. The container's
// class is Const.GetMapDefClassId(mapType); its root entity (id 1) and preset entities (the Lo* layout
// entities of container.csv, ids after the root) are instantiated from their prefabs; a preset whose
// LoEntity says SpawnOnRun gets its entity spawned at its LoTransform; then the player's map character
// (MapCharacterSpawner.CharacterClassId) stands at the map's first entry point. A world stage spawned
// from a preset takes the Area and State of its LoWorldStage and the level of its LoLevel (absolute, or
// added to the AreaInfo level of its area). The container is then started, as the client starts its copy,
// so that actions, home props and modifactions run on the server's copy too.
// Left out: the home AI, other players.
using System.Collections.Generic;
using Common;

namespace GameServer
{
    public static class MapFactory
    {
        public static EcContainer Build(MapType mapType, long mapId, Player player)
        {
            int classId = Const.GetMapDefClassId(mapType);
            ContainerInfo info = ContainerManager.Instance.GetInfo(classId);
            EcContainer container = new EcContainer();
            container.ClassId = classId;
            container.Id = mapId;
            container.BindInfos();

            EcEntity root = EntityManager.Instance.InstantiateEntity(info.RootEntityClassId);
            root.Id = Const.RootEntityId;
            container.AddEntity(root);

            List<EcEntity> presets = new List<EcEntity>();
            foreach (int entityClassId in info.Entitys)
            {
                EcEntity preset = EntityManager.Instance.InstantiateEntity(entityClassId);
                preset.Id = container.CurEntityId + 1;
                container.AddEntity(preset);
                presets.Add(preset);
            }
            foreach (EcEntity preset in presets)
            {
                LoEntityComponent loEntity = preset.GetComponent<LoEntityComponent>();
                LoTransformComponent loTransform = preset.GetComponent<LoTransformComponent>();
                if (loEntity == null || !loEntity.Info.SpawnOnRun || loTransform == null)
                {
                    continue;
                }
                EcEntity spawned = NewEntity(container, loEntity.Info.ClassId, loTransform.Info.Position, loTransform.Info.Rotation);
                container.AddEntity(spawned);
                loEntity.AddSpawnId(spawned.Id);
                LoWorldStageComponent loStage = preset.GetComponent<LoWorldStageComponent>();
                LoLevelComponent loLevel = preset.GetComponent<LoLevelComponent>();
                if (loStage != null)
                {
                    spawned.GetComponent<WorldStageComponent>().Area = loStage.Info.Area;
                    spawned.GetComponent<WorldStageComponent>().State = loStage.Info.State;
                }
                if (loLevel != null)
                {
                    int baseLevel = loLevel.Info.Absolute ? 0 : root.GetComponent<AreaAgentComponent>().Info.AreaInfos[loStage.Info.Area].Level;
                    spawned.GetComponent<LevelComponent>().Init(baseLevel + loLevel.Info.Level);
                }
            }

            MapComponent map = root.GetComponent<MapComponent>();
            EcEntity character = NewEntity(container, map.CharacterSpawner.Info.CharacterClassId, map.Info.EntryPosList[0], map.Info.EntryRotList[0]);
            container.AddEntity(character);
            character.GetComponent<CharacterComponent>().Init(player.Id, player.Name, player.Profession, player.Icon, player.Jingjie);
            character.GetComponent<LevelComponent>().Init(player.Level);
            character.GetComponent<EquipAgentComponent>().Init(new GamePlayerInfo(player, 0, 0, 0, 0).Equips);
            container.Start();
            return container;
        }

        /// <summary>新实体：取下一个实体 id，放到 pos/rot；尚未加入容器</summary>
        public static EcEntity NewEntity(EcContainer container, int classId, UnityEngine.Vector3 pos, UnityEngine.Quaternion rot)
        {
            EcEntity entity = EntityManager.Instance.InstantiateEntity(classId);
            entity.Id = container.NewEntityId();
            if (entity.Transform != null)
            {
                entity.Transform.Position = pos;
                entity.Transform.Rotation = rot;
            }
            return entity;
        }
    }
}
