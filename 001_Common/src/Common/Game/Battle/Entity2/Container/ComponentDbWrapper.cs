/*
 * Database row for one stored component. PetaPoco maps it to the Component table with an
 * auto-incrementing RowId, and MessagePack serializes the same six fields by key. Each row names
 * its container and entity, the entity's class, and the component content as a string in the
 * format given by SerializeType.
 */
using GFrameCore;
using MessagePack;
using PetaPoco;

namespace Common
{

    [ExplicitOpcode(1518)]
    [PetaPoco.TableName("Component")]
    [PetaPoco.PrimaryKey("RowId", AutoIncrement = true)]
    [MessagePackObject]
    public class ComponentDbWrapper:MySerializable, IAutoIncrementKeyPoco
    {
        [Key(0)]
        [PetaPoco.Column("RowId")]
        public ulong RowId { get; set; }

        [Key(1)]
        [PetaPoco.Column("ContainerId")]
        public long ContainerId { get; set; }

        [Key(2)]
        [PetaPoco.Column("EntityId")]
        public int EntityId { get; set; }

        [Key(3)]
        [PetaPoco.Column("EntityClassId")]
        public int EntityClassId { get; set; }

        [Key(4)]
        [PetaPoco.Column("SerializeType")]
        public SerializeType SerializeType { get; set; }

        [Key(5)]
        [PetaPoco.Column("Content")]
        public string Content { get; set; }

        /// <summary>
        /// Exposes RowId under the auto-increment key interface, reading and writing straight
        /// through; PetaPoco ignores it so the column is not mapped twice.
        /// </summary>
        [MessagePack.IgnoreMember]
        [PetaPoco.Ignore]
        public ulong UniqueId
        {
            get
            {
                return this.RowId;
            }
            set
            {
                this.RowId = value;
            }
        }

        public override ushort GetOpCode()
        {
            return 1518;
        }
    }
}
