/*
 * Defines the login request and response messages and the credential payload they carry, all
 * serialized by MessagePack at fixed integer keys. The request nests AuthInfo and DeviceData
 * objects. FastLoginAuthInfo adds no fields to AuthInfo and differs only in the opcode it reports,
 * so its payload is just Account.
 */
using GFrameCore;
using GodNetServer.DataStruct;
using MessagePack;

namespace Common {
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.AAALoginRequest)]
    public class AAALoginRequest : RequestData {
        [Key(0)]
        public string AccountType;

        [Key(1)]
        public string Version;

        [Key(2)]
        public AuthInfo AuthInfo;

        [Key(3)]
        public DeviceData DeviceData;

        /// <summary>
        /// Each GetOpCode returns the same Opcode value named in its class's ExplicitOpcode
        /// attribute, so the two must change together.
        /// </summary>
        public override ushort GetOpCode() {
            return (ushort)Opcode.AAALoginRequest;
        }
    }

    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.AAALoginResponse)]
    public class AAALoginResponse : ResponseData {
        [Key(0)]
        public string Ip;

        [Key(1)]
        public int Port;

        [Key(2)]
        public int Handle;

        [Key(3)]
        public long PlayerId;

        [Key(4)]
        public int Cookie;

        public override ushort GetOpCode() {
            return (ushort)Opcode.AAALoginResponse;
        }
    }

    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.AuthInfo)]
    public class AuthInfo : MySerializable {
        [Key(0)]
        public string Account;

        public override ushort GetOpCode() {
            return (ushort)Opcode.AuthInfo;
        }
    }

    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.FastLoginAuthInfo)]
    public class FastLoginAuthInfo : AuthInfo {
        public override ushort GetOpCode() {
            return (ushort)Opcode.FastLoginAuthInfo;
        }
    }
}
