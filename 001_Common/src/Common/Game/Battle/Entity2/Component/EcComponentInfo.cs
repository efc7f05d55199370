/*
 * Base configuration type for components, with an Init hook that does nothing by default.
 */
namespace Common
{
    public class EcComponentInfo
    {
        public virtual void Init()
        {
        }
    }
}
