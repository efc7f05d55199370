/*
 * Database row for a container in the Container table, keyed by its own Id, which the database
 * does not generate, plus its class id.
 */
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
namespace Common
{
    [ExplicitOpcode(1519)]
    [PetaPoco.TableName("Container")]
    [PetaPoco.PrimaryKey("Id", AutoIncrement = false)]
    [MessagePack.MessagePackObject]
    public class ContainerDbWraper:MySerializable, PetaPoco.IPoco
    {
        //容器唯一id
        [MessagePack.Key(0)]
        [PetaPoco.Column("Id")]
        public long Id { get; set; }

        [MessagePack.Key(1)]
        [PetaPoco.Column("ClassId")]
        public int ClassId { get; set; }

        /// <summary>
        /// Not serialized by MessagePack; gathers the container's component rows and starts empty
        /// rather than null.
        /// </summary>
        [MessagePack.IgnoreMember]
        public List<ComponentDbWrapper> ComponentList = new List<ComponentDbWrapper>();

        public override ushort GetOpCode()
        {
            return 1519;
        }

    }
}
