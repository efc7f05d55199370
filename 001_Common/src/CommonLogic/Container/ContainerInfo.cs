/*
 * Holds one container component config row: class id, icon, container type and index list.
 */
using System.Collections.Generic;

namespace Common
{
    public class ContainerInfo : EcComponentInfo
    {
 
        public int          ClassId;
        
        public string       Icon;
        
        public          ContainerType Type;
        
        public List<int>    Indexs;
    }
}
