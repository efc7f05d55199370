/*
 * Defines the device description sent with a login and the account row stored through PetaPoco.
 * AccountData is both a MessagePack object and a database record: its Key attributes fix
 * serialized positions, while its TableName, PrimaryKey and Column attributes map it to the
 * AccountData table with RowId as the auto-incremented key. UniqueId exposes RowId through
 * IAutoIncrementKeyPoco and is excluded from both serializers.
 */
using PetaPoco;
using MessagePack;

namespace Common {
    [MessagePackObject]
    public class DeviceData : MySerializable {
        [Key(0)]
        public string DeviceId;

        /// <summary>
        /// The string fields after DeviceId start as empty strings, so a sender that fills only
        /// DeviceId still serializes non-null text for them.
        /// </summary>
        [Key(1)]
        public string DeviceModel = "";

        [Key(2)]
        public string DeviceType = "";

        [Key(3)]
        public string OperatingSystem = "";

        [Key(4)]
        public string ProcessorType = "";

        [Key(5)]
        public int ProcessorCount;

        [Key(6)]
        public int MemorySize;

        [Key(7)]
        public string GraphicsDeviceName = "";

        [Key(8)]
        public int GraphicsMemorySize;

        [Key(9)]
        public int GraphicsShaderLevel;

        public override ushort GetOpCode() {
            return (ushort)Opcode.DeviceData;
        }
    }

    [MessagePackObject]
    [TableName("AccountData")]
    [PrimaryKey("RowId", AutoIncrement=true)]
    public class AccountData : MySerializable, IAutoIncrementKeyPoco {
        [Column("RowId")]
        [Key(0)]
        public ulong RowId { get; set; }

        /// <summary>
        /// unique
        /// </summary>
        [Column("PlayerId")]
        [Key(1)]
        public long PlayerId { get; set; } = -1L;

        [Column("AccountType")]
        [Key(2)]
        public string AccountType { get; set; }

        [Column("Account")]
        [Key(3)]
        public string Account { get; set; }

        [Column("IsBan")]
        [Key(4)]
        public bool IsBan { get; set; }

        [Column("UnbanTime")]
        [Key(5)]
        public long UnbanTime { get; set; }

        [Column("BanReason")]
        [Key(6)]
        public string BanReason { get; set; } = "";

        #region IAutoIncrementKeyPoco
        /// <summary>
        /// IgnoreMember keeps this property out of MessagePack and Ignore keeps it out of the table
        /// mapping, so RowId is neither written twice nor treated as a second column.
        /// </summary>
        [IgnoreMember]
        [Ignore]
        public ulong UniqueId {
            get {
                return RowId;
            }
            set {
                RowId = value;
            }
        }
        #endregion IAutoIncrementKeyPoco

        public override ushort GetOpCode() {
            return (ushort)Opcode.AccountData;
        }
    }
}
