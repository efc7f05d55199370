/*
 * Owns a set of entities keyed by id and drives their lifecycle, raising events so outside code
 * can react to additions, starts, removals and destruction. Before Start, AddEntity only stores
 * entities. Start awakens all of them in one pass and then starts and runs them in a second pass,
 * so every entity has its container set before any Start code looks up other entities. After
 * Start, each added entity is awakened, started and run immediately, and removal ends and destroys
 * it; exceptions thrown by event handlers are logged and do not halt these steps.
 */
using GFrameCore;
using MessagePack;
using System;
using System.Collections.Generic;

namespace Common
{
    [MessagePack.MessagePackObject]
    [ExplicitOpcode(201)]
    public class EcContainer : MySerializable
    {
        /// <summary>
        /// Not serialized; filled by BindInfos from ContainerManager by ClassId.
        /// </summary>
        [MessagePack.IgnoreMember]
        public ContainerInfo Info;
        [MessagePack.Key(0)]
        public int ClassId;
        [MessagePack.Key(1)]
        public Int64 Id;
        [MessagePack.Key(2)]
        public Dictionary<int, EcEntity> EntityDict = new Dictionary<int, EcEntity>();
        /// <summary>
        /// Highest id handed out or seen; it is serialized so ids keep rising after a reload.
        /// </summary>
        [MessagePack.Key(3)]
        public int CurEntityId;
        /// <summary>
        /// Has no MessagePack key, so a deserialized container stays unstarted until Start is
        /// called.
        /// </summary>
        bool Started;

        public delegate void EntityDel(EcEntity entity);
        public delegate void EntityRemoveDel(EcEntity entity, MySerializable userData, bool notifyClient);
        public delegate void EntityStartDel(EcEntity entity, bool newEntity);

        public event EntityDel OnEntityAdd;
        public event EntityRemoveDel OnEntityRemove;
        public event EntityStartDel OnEntityStart;
        public event EntityDel OnEntityDestroy;
        public event Action<EcModifaction> OnModifactionRun;
        /// <summary>
        /// Ids up to Const.PreConfigEntityIdMax are kept for preconfigured entities: if CurEntityId
        /// is below that limit, counting jumps to it first, so with a limit of 1000 and CurEntityId
        /// 5 the call returns 1001 and the next returns 1002.
        /// </summary>
        public int NewEntityId()
        {
            if (this.CurEntityId < Const.PreConfigEntityIdMax)
            {
                this.CurEntityId = Const.PreConfigEntityIdMax;
            }
            return ++this.CurEntityId;
        }

        private EcEntity _RootEntity;
        [MessagePack.IgnoreMember]
        public EcEntity RootEntity
        {
            get
            {
                // Cached once found; while the root entity is missing, the lookup repeats on every
                // access.
                if (_RootEntity == null)
                {
                    _RootEntity = GetEntity(Const.RootEntityId);
                }
                return _RootEntity;
            }
        }
        public virtual void Start()
        {
            this.Started = true;
            // Iterates a copy so entities added or removed by lifecycle hooks do not break
            // enumeration; because Started is already true, entities added during these passes are
            // handled fully by AddEntity.
            var entitys = new Dictionary<int, EcEntity>(this.EntityDict);
            foreach (var iter in entitys)
            {
                iter.Value.Awake(this);
            }
            foreach (var iter in entitys)
            {
                // An entity ended during the awake pass is skipped, so it gets no Start, Run or
                // OnEntityStart.
                if(iter.Value.Ended)
                {
                    continue;
                }
                iter.Value.Start();
                iter.Value.Run();
                try
                {
                    if (this.OnEntityStart != null)
                    {
                        // false marks entities present at Start as existing ones, not newly
                        // created.
                        this.OnEntityStart(iter.Value, false);
                    }
                }
                catch (Exception ex)
                {
                    LogUtils.Exception("OnEntityStart error:", ex);
                }
            }
        }

        public void BindInfos()
        {
            this.Info = ContainerManager.Instance.GetInfo(this.ClassId);
            foreach (var iter in EntityDict)
            {
                iter.Value.BindInfos();
            }
        }

        /// <summary>
        /// Returns false if the entity has already ended, or if it ends during Awake, Start or Run;
        /// in those later cases it has already been put into EntityDict.
        /// </summary>
        public bool AddEntity(EcEntity entity)
        {
            if (entity.Ended)
            {
                LogUtils.Error(string.Format("Entity remove before add, id:{0} classId:{1}", entity.Id, entity.ClassId));
                return false;
            }
            // Dictionary.Add throws on a duplicate id before the counter or any event changes.
            this.EntityDict.Add(entity.Id, entity);
            // Keeps CurEntityId at or above every stored id so NewEntityId never hands out one
            // already present.
            if (this.CurEntityId < entity.Id)
            {
                this.CurEntityId = entity.Id;
            }
            if (!this.Started)
            {
                return true;
            }
            try
            {
                if (this.OnEntityAdd != null)
                {
                    this.OnEntityAdd(entity);
                }
            }
            catch (Exception ex)
            {
                LogUtils.Exception("OnEntityAdd error:", ex);
            }
            entity.Awake(this);
            if (entity.Ended)
            {
                LogUtils.Warn(string.Format("entity end while awake, classId:{0} id:{1}", entity.ClassId, entity.Id));
                return false;
            }
            // Read before Run, because Run sets AlreadyRun; an entity restored with AlreadyRun
            // true is reported as not new.
            var newEntity = !entity.AlreadyRun;
            entity.Start();
            entity.Run();
            if (entity.Ended)
            {
                return false;
            }
            try
            {
                if (this.OnEntityStart != null)
                {
                    this.OnEntityStart(entity, newEntity);
                }
            }
            catch (Exception ex)
            {
                LogUtils.Exception("OnEntityStart error:", ex);
            }
            return true;
        }

        public void RemoveEntity(int id)
        {
            RemoveEntityImmediate(id, null, true);
        }


        public void RemoveEntity(EcEntity entity)
        {
            RemoveEntityImmediate(entity, null, true);
        }

        public void RemoveEntityImmediate(int id, MySerializable userData = null, bool notifyClient = true)
        {
            var entity = GetEntity(id);
            if (entity == null)
            {
                return;
            }
            RemoveEntityImmediate(entity, userData, notifyClient);
        }

        /// <summary>
        /// The dictionary removal doubles as a guard: a second removal, or removing an entity never
        /// added, is logged and stops before any event fires.
        /// </summary>
        public void RemoveEntityImmediate(EcEntity entity, MySerializable userData = null, bool notifyClient = true)
        {
            if (!this.EntityDict.Remove(entity.Id))
            {
                LogUtils.Error($"RemoveEntity duplicate or before add:{entity.Id} classId:{entity.ClassId}");
                return;
            }
            // Set before the remove event and End so code reached from them can see that the
            // entity is leaving.
            entity.Removing = true;
            try
            {
                if (this.OnEntityRemove != null)
                {
                    this.OnEntityRemove(entity, userData, notifyClient);
                }
            }
            catch (Exception ex)
            {
                LogUtils.Exception("OnEntityRemove error:", ex);
            }
            // End runs before Destroy; End reaches components only if the entity had started,
            // while Destroy needs only Awake.
            entity.End(userData);
            entity.Destroy();
            try
            {
                if (this.OnEntityDestroy != null)
                {
                    this.OnEntityDestroy(entity);
                }
            }
            catch (Exception ex)
            {
                LogUtils.Exception("OnEntityDestroy error:", ex);
            }
        }

        public EcEntity GetEntity(int id)
        {
            this.EntityDict.TryGetValue(id, out EcEntity entity);
            return entity;
        }

        /// <summary>
        /// OnModifactionRun fires before the modification is applied, and even when its target
        /// entity turns out to be missing.
        /// </summary>
        public void RunModifaction(EcModifaction modifaction)
        {
            if (this.OnModifactionRun != null)
            {
                this.OnModifactionRun(modifaction);
            }
            modifaction.Run(this);
        }

        public override ushort GetOpCode()
        {
            return 201;
        }
    }
}
