/*
 * Config row for one PropType, read by PropCfgManager, with catalog, display flags and DefValue.
 */
using MyCommon;

namespace Common
{
    public class PropCfgInfo
    {
        public PropType PropType;
        public string Name;
        public PropCatalog Catalog;
        public bool Float;
        public bool Percent;
        public int DefValue;
    }
}
