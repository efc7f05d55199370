/*
 * Base for serializable changes aimed at one entity by id: Run looks the entity up in a container
 * and passes it to RunImpl, which subclasses override.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePack.MessagePackObject]
    [NoOpcode]
    public class EcModifaction : MySerializable
    {
        [MessagePack.Key(0)]
        public int EntityId;
        //运行修改
        public void Run(EcContainer container)
        {
            var target = container.GetEntity(this.EntityId);
            // A missing target is logged and the change dropped, so RunImpl never receives null.
            if (target == null)
            {
                LogUtils.Error(string.Format("EcModifaction target entity not exist, id:{0} type:{1}", this.EntityId, this.GetType().ToString()));
                return;
            }
            RunImpl(target);
        }

        protected virtual void RunImpl(EcEntity entity)
        {
        }
    }
}
