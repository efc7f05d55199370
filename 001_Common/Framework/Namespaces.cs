// 只被 using 的命名空间，以及两种拼法的操作码表
global using Opcode = Common.SerializeType;
global using OpCode = Common.SerializeType;

namespace MyUtils { }
namespace MyCommon { }
namespace PBLib { }
namespace GGDefines { }
namespace GameConfig { }
namespace GFrameCommon { }
namespace CatLib { }
namespace GodNetServer.DataStruct { }

namespace PetaPoco
{
    /// <summary>存库对象的标记接口</summary>
    public interface IPoco
    {
    }
}
