using System.Collections.Generic;
using Common;
using GodNetClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SerializationTests
    {
        public SerializationTests()
        {
            NetMessageRegister.Instance.SetupSerializer(new GFrameCore.NetMessageSerializer(new AutoMPG.RootSerializer()));
        }

        static T RoundTrip<T>(T obj) where T : MySerializable
        {
            return (T)SerializeUtils.DeserializeSafe(SerializeUtils.SerializeSafe(obj));
        }

        [Fact]
        public void ContainerKeepsEachComponentTypeAndFields()
        {
            var entity = new EcEntity { ClassId = 3100, Id = 7 };
            var transform = new TransformComponent { Position = new Vector3(1, 2, 3), Rotation = Quaternion.AngleAxis(90, Vector3.up) };
            var prop = new PropComponent { ElementType = ElementType.Mu };
            prop.Props[PropType.Attack] = 12;
            entity.ComponentList.AddRange(new EcComponent[] { transform, prop, new LevelComponent { Level = 4 } });
            var container = new EcContainer { ClassId = 3, Id = 99, CurEntityId = 7 };
            container.EntityDict.Add(entity.Id, entity);

            var copy = RoundTrip(container);

            Assert.Equal(99, copy.Id);
            var copyEntity = copy.EntityDict[7];
            Assert.Equal(3100, copyEntity.ClassId);
            Assert.Equal(new[] { typeof(TransformComponent), typeof(PropComponent), typeof(LevelComponent) }, copyEntity.ComponentList.ConvertAll(c => c.GetType()));
            Assert.Equal(new Vector3(1, 2, 3), ((TransformComponent)copyEntity.ComponentList[0]).Position);
            Assert.True(transform.Rotation == ((TransformComponent)copyEntity.ComponentList[0]).Rotation);
            Assert.Equal(12, ((PropComponent)copyEntity.ComponentList[1]).Props[PropType.Attack]);
            Assert.Equal(ElementType.Mu, ((PropComponent)copyEntity.ComponentList[1]).ElementType);
            Assert.Equal(4, ((LevelComponent)copyEntity.ComponentList[2]).Level);

            var msg = RoundTrip(new MapModifactionMsg { ContainerId = 99, Modifaction = new StageStateUpdateModifaction { EntityId = 7, State = 2 } });
            var modifaction = Assert.IsType<StageStateUpdateModifaction>(msg.Modifaction);
            Assert.Equal(7, modifaction.EntityId);
            Assert.Equal(2, modifaction.State);
        }

        [Fact]
        public void EntityCloneIsEqualAndSeparate()
        {
            var entity = new EcEntity { ClassId = 0, Id = 5 };
            entity.ComponentList.Add(new LevelComponent { Level = 3 });

            var clone = entity.CloneEntity();
            ((LevelComponent)clone.ComponentList[0]).Level = 8;

            Assert.NotSame(entity, clone);
            Assert.Equal(5, clone.Id);
            Assert.Same(clone, clone.ComponentList[0].Entity);
            Assert.Equal(3, ((LevelComponent)entity.ComponentList[0]).Level);
        }

        [Fact]
        public void PlayerKeepsItemsEquipsAndSkills()
        {
            var player = new Player { Id = 42, Name = "tester" };
            player.Items.Add(1, new ItemData { ItemIndex = 1, Id = 1001, _Count = 1, ParamDict = new Dictionary<string, ItemParam> { { nameof(ItemParamEquip), new ItemParamEquip { Level = 3, Exp = 20, UpgradeLevel = 2, RefineLevel = new List<int> { 1 } } } } });
            player.Items.Add(2, new ItemData { ItemIndex = 2, Id = 53, _Count = 500 });
            player.Items.Add(3, new ItemData { ItemIndex = 3, Id = 3001, _Count = 1, ParamDict = new Dictionary<string, ItemParam> { { nameof(ItemParamSkill), new ItemParamSkill { Level = 2, Rank = 1 } } } });
            player.Equips[EquipPos.Weapon] = 1;
            player.EquipedSkills[ItemType.ActiveSkill] = new Dictionary<int, int> { { 0, 3 } };

            var copy = RoundTrip(player);

            Assert.Equal("tester", copy.Name);
            Assert.Equal(500, copy.Items[2]._Count);
            var equip = (ItemParamEquip)copy.Items[1].ParamDict[nameof(ItemParamEquip)];
            Assert.Equal((3, 20, 2), (equip.Level, equip.Exp, equip.UpgradeLevel));
            Assert.Equal(new List<int> { 1 }, equip.RefineLevel);
            Assert.Equal(2, ((ItemParamSkill)copy.Items[3].ParamDict[nameof(ItemParamSkill)]).Level);
            Assert.Equal(1, copy.Equips[EquipPos.Weapon]);
            Assert.Equal(3, copy.EquipedSkills[ItemType.ActiveSkill][0]);
        }
    }
}
