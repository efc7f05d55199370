/*
 * Tracks the actions running on an entity, keyed by each action entity's id, and uses
 * StateMutexManager behaviours to decide whether a new action may start. StartAction records an
 * action, points it at this entity, adds it to the container and fires OnActionStart; the action's
 * destroy event or an explicit NotifyActionEnd removes the record and fires OnActionEnd once.
 * Awake re-subscribes destroy events for records already present, and End removes every tracked
 * action entity.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using PBLib;
using UnityEngine;

namespace Common
{
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.ActionRuntimeData)]
    public class ActionRuntimeData: MySerializable
    {
        /// <summary>
        /// Snapshot of a running action kept in ActionDatas: its type, its entity's class id and
        /// that entity's id, which is also its dictionary key.
        /// </summary>
        [Key(0)]
        public ActionType Type;
        [Key(1)]
        public int EntityClassId;
        [Key(2)]
        public int EntityId;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.ActionRuntimeData;
        }
    }
    /// <summary>
    /// 仅用在玩家体上，用于管理玩家身上的动作， 玩家所有身体形态（人，天鹅）相同的动作ID要一致
    /// 代理节点、数据源
    /// </summary>
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.ActionAgentComponent)]
    public class ActionAgentComponent: EcComponent
    {
        /// <summary>
        /// The key is the action entity's Id; StartAction refuses a second action with an id
        /// already present.
        /// </summary>
        [Key(0)]
        public Dictionary<int,ActionRuntimeData> ActionDatas = new Dictionary<int, ActionRuntimeData>();
        public event ActionDel OnActionStart;
        public event ActionDel OnActionEnd;
        public delegate void ActionDel(ActionAgentComponent actionAgent, ActionComponent action);
        private void ActionDatasAdd(int key, ActionRuntimeData val)
        {
            ActionDatas.Add(key, val);
            Dirty();
        }
        private bool ActionDataRemove(int key)
        {
             // A missing key returns false without marking the component dirty.
             if (!ActionDatas.Remove(key))
             {
                 return false;
             }
             Dirty();
            return true;
        }
        public override void Awake()
        {
            // Restores destroy subscriptions for records that exist when the component wakes, such
            // as ones loaded with ActionDatas; each recorded EntityId is expected to be present in
            // Container at this point.
            foreach (var action in ActionDatas)
            {
                Container.GetEntity(action.Value.EntityId).OnEntityDestroy += Entity_OnEntityDestroy;
            }
        }
        public override void End(MySerializable userData)
        {
            // The keys are copied first, so the loop does not enumerate ActionDatas while removals
            // may change it.
            foreach (var actionDatasKeyId in new List<int>(ActionDatas.Keys))
            {
                Container.RemoveEntityImmediate(actionDatasKeyId);
            }
        }
        
        /// <summary>
        /// 判断是否能开始某个动作
        /// </summary>
        /// <param name="classId"></param>
        /// <returns></returns>
        public bool CanStart(int classId)
        {
            if (Entity.Ended)
            {
                return false;
            }
            // Looks up the action's prefab by class id to learn its ActionType; an unknown class
            // id logs an error and returns false.
            ActionComponent act = EntityManager.Instance.GetPrefab<ActionComponent>(classId);
            if (act == null)
            {
                LogUtils.Error("action not exist:" + classId);
                return false;
            }
            return CanStart(act.ActionType);
        }
        public bool CanStart(ActionType actionType)
        {
            if (Entity.Ended)
            {
                return false;
            }
            // Any running action whose behaviour toward the new type is Discard blocks the start;
            // with no running actions the answer is true.
            foreach (var act in ActionDatas)
            {
                // Discard侧逻辑
                ActionBehaviour behaviour = StateMutexManager.Instance.GetBehaviour(act.Value.Type, actionType);
                if (behaviour == ActionBehaviour.Discard)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 开始某个动作，由客户端本地或者服务器同步过来的数据调用即可
        /// </summary>
        /// <param name="action"></param>
        public void StartAction(ActionComponent action)
        {
            // On a duplicate id this logs and returns without recording the action, firing events
            // or adding the entity.
            if (ActionDatas.ContainsKey(action.Entity.Id))
            {
                LogUtils.Error($"Start action duplicate, actionType:{action.ActionType} actionclassId:{action.Entity.ClassId}");
                return;
            }
            // 检查动作是否保留， action执行过程以及状态互斥
            Dictionary<int, ActionRuntimeData> actions = new Dictionary<int, ActionRuntimeData>(ActionDatas);
            // This pass over a copy only logs Immediate and Discard pairs; it neither stops the
            // new action nor ends a running one.
            foreach (var curAction in actions)
            {
                ActionBehaviour behaviour = StateMutexManager.Instance.GetBehaviour(curAction.Value.Type, action.ActionType);
                switch (behaviour)
                {
                    case ActionBehaviour.Immediate:
                        LogUtils.Error($"Start immediate action, sourceBeh:{curAction.Value.Type} targetBeh:{action.ActionType}");
                        break;
                    case ActionBehaviour.Discard:
                        LogUtils.Error($"Start discard action, sourceBeh:{curAction.Value.Type} targetBeh:{action.ActionType}");
                        break;
                }
            }
            ActionRuntimeData actionData = new ActionRuntimeData();
            actionData.Type = action.ActionType;
            actionData.EntityClassId = action.Entity.ClassId;
            actionData.EntityId = action.Entity.Id;
            ActionDatasAdd(action.Entity.Id, actionData);
            // ApplyId is set before the entity joins the container, so lookups through ApplyId,
            // including those in OnActionStart handlers, find this entity.
            action.ApplyId = Entity.Id;
            Container.AddEntity(action.Entity);
            if (OnActionStart != null)
            {
                OnActionStart(this, action);
            }
            // An action that has already ended during start is ended here at once instead of
            // through its destroy event.
            if (action.Entity.Ended)
            {
                NotifyActionEnd(action);
            }
            else
            {
                action.Entity.OnEntityDestroy += Entity_OnEntityDestroy;
            }
        }
        
        private void Entity_OnEntityDestroy(EcEntity ent)
        {
            // Both this handler and direct calls go through NotifyActionEnd, which fires
            // OnActionEnd only while the record still exists.
            NotifyActionEnd(ent.GetComponent<ActionComponent>());
        }
        /// <summary>
        /// 从本地或者服务器发送本地动作的结束（本地需要发送消息到服务器）
        /// </summary>
        /// <param name="action"></param>
        public bool NotifyActionEnd(ActionComponent action)
        {
            // An action that is ended explicitly and then destroyed reaches here twice; the second
            // call finds no entry, returns false and fires no OnActionEnd.
            bool exists = ActionDataRemove(action.Entity.Id);
            if (exists && OnActionEnd != null)
            {
                OnActionEnd(this, action);
            }
            return exists;
        }

        public bool HasActionType(ActionType actionType)
        {
            foreach (var data in ActionDatas)
            {
                if (data.Value.Type == actionType)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the key of the first match in dictionary order, or -1 if none matches; when
        /// several actions share the type, this code does not fix which one is returned.
        /// </summary>
        public int FindAction(ActionType actionType)
        {
            foreach (var data in ActionDatas)
            {
                if (data.Value.Type == actionType)
                {
                    return data.Key;
                }
            }
            return -1;
        }
        /// <summary>
        /// Unlike FindAction, returns every matching key, or an empty list if there is none.
        /// </summary>
        public List<int> FindActions(int classId)
        {
            List<int> actions = new List<int>();
            foreach (var data in ActionDatas)
            {
                if (data.Value.EntityClassId == classId)
                {
                    actions.Add(data.Key);
                }
            }
             return actions;
        }
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ActionAgentComponent;
        }
    }
}
