/*
 * Serializable configuration for one container class: its class id, its root entity class id and
 * an integer entity list.
 */
using System;
using System.Collections.Generic;
namespace Common
{
    [System.Serializable]
    public class ContainerInfo
    {
        public int ClassId;
        public int RootEntityClassId;
        public List<int> Entitys = new List<int>();
    }
}
