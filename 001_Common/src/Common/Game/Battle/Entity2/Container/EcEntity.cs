/*
 * One entity, made of an ordered component list and lifecycle flags, that forwards each lifecycle
 * step to every component in list order. The container calls Awake, Start, Run, End and Destroy in
 * that sequence, and AddComponent brings a late component up to the entity's current stage. Type
 * lookups go through a cache that is built lazily and cleared by AddComponent. Only ClassId, Id,
 * the component list and AlreadyRun are serialized, so BindInfos must reattach components and
 * their prefab configuration after loading.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePack.MessagePackObject]
    [ExplicitOpcode(102)]
    public class EcEntity : MySerializable
    {
        //类型
        [MessagePack.Key(0)]
        public int ClassId;
        //全局唯一id
        [MessagePack.Key(1)]
        public int Id;
        //组件集合
        [MessagePack.Key(2)]
        public List<EcComponent> ComponentList = new List<EcComponent>();
        //是否已经初始化过数据
        [MessagePack.Key(3)]
        public bool AlreadyRun;
        //container
        [MessagePack.IgnoreMember]
        public EcContainer Container;
        /// <summary>
        /// Per-type cache of matching components, built on demand and reset to null by
        /// AddComponent.
        /// </summary>
        private Dictionary<Type, List<EcComponent>> TypedComponentDict;
        [MessagePack.IgnoreMember]
        public bool Awaked;
        [MessagePack.IgnoreMember]
        public bool Started;
        [MessagePack.IgnoreMember]
        public bool Ended;//销毁后的实体需要放到容器里清掉
        [MessagePack.IgnoreMember]
        public bool Removing;//拳除中清除未初始化的实体

        public event Action<EcEntity> OnEntityEnd;
        public event Action<EcEntity> OnEntityDestroy;

        /// <summary>
        /// Cached transform lookups: once found they stay fixed, and while absent the lookup
        /// repeats on each access.
        /// </summary>
        private GridTransformComponent _GridTransform;
        private TransformComponent _Transform;

        [MessagePack.IgnoreMember]
        public GridTransformComponent GridTransform
        {
            get
            {
                if (_GridTransform == null)
                {
                    _GridTransform = this.GetComponent<GridTransformComponent>();
                }
                return _GridTransform;
            }
        }
        [MessagePack.IgnoreMember]
        public TransformComponent Transform
        {
            get
            {
                if (_Transform == null)
                {
                    _Transform = this.GetComponent<TransformComponent>();
                }
                return _Transform;
            }
        }

        //客户端盛源码，需要绑定元数据
        public void BindInfos()
        {
            // Component back-references are not serialized, so they are restored for every
            // component first, even when the class id is invalid.
            foreach (var component in this.ComponentList)
            {
                component.Entity = this;
            }
            // A class id of zero or below has no prefab to copy configuration from.
            if (this.ClassId <= 0)
            {
                return;
            }
            // 以PrefabEntity的组件为准
            foreach (var component in this.ComponentList)
            {
                // Matches by component runtime type, so each component takes the _Info of the
                // prefab component of the same type; a component with no prefab match keeps its
                // current _Info.
                var prfabComp = EntityManager.Instance.GetPrefab(this.ClassId, component.GetType());
                if (prfabComp != null)
                {
                    component._Info = prfabComp._Info;
                }
            }
        }

        //添加组件
        public void AddComponent(EcComponent component)
        {
            this.ComponentList.Add(component);
            // Clears the type cache so later lookups include the new component.
            this.TypedComponentDict = null;
            component.Entity = this;
            // Brings the component to the entity's stage: awakened if the entity is awake, and
            // started and run at once if the entity has started, regardless of AlreadyRun.
            if(Awaked)
            {
                component._Awake();
            }
            if(Started)
            {
                component._Start();
                component._Run();
            }
        }

        public virtual void Awake(EcContainer container)
        {
            this.Awaked = true;
            this.Container = container;
            foreach (var component in this.ComponentList)
            {
                component._Awake();
            }
        }

        public virtual void Start()
        {
            this.Started = true;
            foreach (var component in this.ComponentList)
            {
                component._Start();
            }
        }

        public virtual void Run()
        {
            // AlreadyRun is serialized, so an entity that ran before being saved does not run its
            // components again after loading.
            if (this.AlreadyRun)
            {
                return;
            }
            this.AlreadyRun = true;
            foreach (var component in this.ComponentList)
            {
                component._Run();
            }
        }

        public virtual void End(MySerializable userData)
        {
            // Ended is set even when components are skipped, so the container can tell that an
            // entity ended before it started.
            this.Ended = true;
            if (!this.Started)
            {
                return;
            }
            foreach (var component in this.ComponentList)
            {
                component._End(userData);
            }
            try
            {
                if (OnEntityEnd != null)
                {
                    OnEntityEnd(this);
                }
            }
            catch (Exception ex)
            {
                LogUtils.Exception("OnEntityEnd error:", ex);
            }
        }

        public virtual void Destroy()
        {
            // Pairs with Awake: components are destroyed if the entity was awakened, even if it
            // never started.
            if (!this.Awaked)
            {
                return;
            }
            foreach (var component in this.ComponentList)
            {
                component._Destroy();
            }
            try
            {
                if (OnEntityDestroy != null)
                {
                    OnEntityDestroy(this);
                }
            }
            catch (Exception ex)
            {
                LogUtils.Exception("OnEntityEnd error:", ex);
            }
        }

        public T GetComponent<T>()
        {
            var type = typeof(T);
            // The double cast lets an unconstrained T compile; when nothing matches, the result is
            // null.
            return (T)(object)GetComponent(type);
        }

        public EcComponent GetComponent(Type type)
        {
            var list = _GetComponents(type);
            // When several components share the type, the first one in list order wins.
            if (list.Count <= 0)
            {
                return null;
            }
            return list[0];
        }

        public EcComponent[] GetComponents<T>()
        {
            var type = typeof(T);
            return GetComponents(type);
        }

        public EcComponent[] GetComponents(Type type)
        {
            return _GetComponents(type).ToArray();
        }


        /// <summary>
        /// Uses IsInstanceOfType, so asking for a base class or interface also returns derived
        /// components; the cached list itself is returned, and the public GetComponents hands out
        /// an array copy of it.
        /// </summary>
        private List<EcComponent> _GetComponents(Type type)
        {
            if (this.TypedComponentDict == null)
            {
                this.TypedComponentDict = new Dictionary<Type, List<EcComponent>>();
            }
            if (!this.TypedComponentDict.TryGetValue(type, out List<EcComponent> list))
            {
                list = new List<EcComponent>();
                this.TypedComponentDict.Add(type, list);
                foreach (var component in this.ComponentList)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        list.Add(component);
                    }
                }
            }
            return list;
        }

        public EcEntity CloneEntity()
        {
            var entity = this.Clone() as EcEntity;
            // BindInfos points the clone's components at the clone and rebinds their prefab
            // configuration.
            entity.BindInfos();
            return entity;
        }

        public override ushort GetOpCode()
        {
            return 102;
        }
    }
}
