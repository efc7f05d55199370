// Stand-in for the game's server: a player's map container, built from the EC data. The container's
// class is Const.GetMapDefClassId(mapType); its root entity (id 1) and preset entities (the Lo* layout
// entities of container.csv, ids after the root) are instantiated from their prefabs; a preset whose
// LoEntity says SpawnOnRun gets its entity spawned at its LoTransform; then the player's map character
// (MapCharacterSpawner.CharacterClassId) stands at the map's first entry point.
// Left out: running the map (the container is not started on the server), the home AI, other players.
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
                EcEntity spawned = Spawn(container, loEntity.Info.ClassId, loTransform.Info.Position, loTransform.Info.Rotation);
                loEntity.AddSpawnId(spawned.Id);
            }

            MapComponent map = root.GetComponent<MapComponent>();
            EcEntity character = Spawn(container, map.CharacterSpawner.Info.CharacterClassId, map.Info.EntryPosList[0], map.Info.EntryRotList[0]);
            character.GetComponent<CharacterComponent>().Init(player.Id, player.Name, player.Profession, player.Icon, player.Jingjie);
            character.GetComponent<LevelComponent>().Init(player.Level);
            return container;
        }

        static EcEntity Spawn(EcContainer container, int classId, UnityEngine.Vector3 pos, UnityEngine.Quaternion rot)
        {
            EcEntity entity = EntityManager.Instance.InstantiateEntity(classId);
            entity.Id = container.NewEntityId();
            if (entity.Transform != null)
            {
                entity.Transform.Position = pos;
                entity.Transform.Rotation = rot;
            }
            container.AddEntity(entity);
            return entity;
        }
    }
}
