/*
 * Base for every entity component: a lifecycle of Awake, Start, Run, End and Destroy, each reached
 * through an underscore wrapper that checks flags and logs exceptions instead of propagating them.
 * The owning EcEntity calls these wrappers and sets Entity, through which a component reaches its
 * container, transforms and sibling components. Bound configuration sits in _Info, which neither
 * MessagePack nor JSON serializes, so it has to be rebound after loading. The generic subclass
 * exposes that configuration as a typed Info, and Dirty raises OnDirty so listeners learn of
 * changed state.
 */
using System;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;


namespace Common
{
    [MessagePack.MessagePackObject]
    public class EcComponent<T> : EcComponent where T : EcComponentInfo
    {
        /// <summary>
        /// Cached cast of _Info; once non-null it is never refreshed, so replacing _Info later
        /// leaves Info returning the earlier object.
        /// </summary>
        private T _TypedInfo;
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public T Info
        {
            get
            {
                if (_TypedInfo == null)
                {
                    // The as-cast gives null when _Info is unset or of another type, and then the
                    // cast is tried again on the next access.
                    _TypedInfo = this._Info as T;
                }
                return _TypedInfo;
            }
        }
    }

    [ExplicitOpcode(200)]
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptOut)]
    [MessagePack.MessagePackObject]
    public class EcComponent : MySerializable
    {
        //绑定数据
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public EcComponentInfo _Info { get; set; }
        /// <summary>
        /// Set only by _Start; _End skips End when this is false, so a component that never started
        /// never receives End.
        /// </summary>
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        protected bool Started { get; set; }
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public bool Awaked { get; set; }
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public bool Ended { get; set; }
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public EcEntity Entity { get; set; }
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public EcContainer Container
        {
            get
            {
                // Entity.Container is assigned when the owning entity is awakened, so this is null
                // before then and throws if Entity itself is unset.
                return this.Entity.Container;
            }
        }
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public GridTransformComponent GridTransform
        {
            get
            {
                return Entity.GridTransform;
            }
        }
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public TransformComponent Transform
        {
            get
            {
                return Entity.Transform;
            }
        }

        public event Action<EcComponent> OnDirty;

        /// <summary>
        /// Awaked is set before the Ended check, so it records that the call happened even when
        /// Awake was skipped.
        /// </summary>
        public void _Awake()
        {
            this.Awaked = true;
            if (this.Ended)
            {
                return;
            }
            try
            {
                Awake();
            }
            catch (Exception ex)
            {
                LogUtils.Exception("Component awake exception:", ex);
            }
        }

        public virtual void Awake()
        {

        }

        /// <summary>
        /// Calls that arrive before _Awake are ignored rather than queued.
        /// </summary>
        public void _Start()
        {
            if (this.Ended)
            {
                return;
            }
            if (!this.Awaked)
            {
                return;
            }
            this.Started = true;
            try
            {
                Start();
            }
            catch (Exception ex)
            {
                LogUtils.Exception("Component start exception:", ex);
            }
        }

        public virtual void Start()
        {

        }

        /// <summary>
        /// Guarded only by Ended and Awaked, not Started; how often Run fires depends on the
        /// caller, such as EcEntity.Run's AlreadyRun flag.
        /// </summary>
        public void _Run()
        {
            if (this.Ended)
            {
                return;
            }
            if (!this.Awaked)
            {
                return;
            }
            try
            {
                Run();
            }
            catch (Exception ex)
            {
                LogUtils.Exception("Component run exception:", ex);
            }
        }

        public virtual void Run()
        {

        }

        public void _End(MySerializable userData)
        {
            // Ended is set first so later _Start and _Run calls are rejected, even when End itself
            // is skipped because Start never ran.
            this.Ended = true;
            if (!this.Started)
            {
                return;
            }
            try
            {
                End(userData);
            }
            catch (Exception ex)
            {
                LogUtils.Exception("Component start exception:", ex);
            }
        }

        public virtual void End(MySerializable userData)
        {

        }

        public void _Destroy()
        {
            // Depends only on Awaked, so Destroy pairs with Awake and can run for a component that
            // never started.
            if (!this.Awaked)
            {
                return;
            }
            try
            {
                Destroy();
            }
            catch (Exception ex)
            {
                LogUtils.Exception("Component destroy exception:", ex);
            }
        }

        public virtual void Destroy()
        {

        }
        /// <summary>
        /// These lookups go through the owning entity's type cache and need Entity to be set.
        /// </summary>
        public T GetComponent<T>()
        {
            return Entity.GetComponent<T>();
        }

        public EcComponent GetComponent(Type type)
        {
            return Entity.GetComponent(type);
        }

        public EcComponent[] GetComponents<T>()
        {
            return Entity.GetComponents<T>();
        }

        public EcComponent[] GetComponents(Type type)
        {
            return Entity.GetComponents(type);
        }

        /// <summary>
        /// Only notifies subscribers; no dirty flag is stored, so a change made while nothing is
        /// subscribed is not recorded here.
        /// </summary>
        protected void Dirty()
        {
            if (this.OnDirty != null)
            {
                this.OnDirty(this);
            }
        }

        public EcComponent CloneComonent()
        {
            var component = this.Clone() as EcComponent;
            // _Info is assigned after Clone so the copy shares the same configuration object as
            // the source.
            component._Info = this._Info;
            return component;
        }

        /// <summary>
        /// Base opcode 200, matching this class's ExplicitOpcode attribute; subclasses override it
        /// with their own.
        /// </summary>
        public override ushort GetOpCode()
        {
            return 200;
        }
    }
}
