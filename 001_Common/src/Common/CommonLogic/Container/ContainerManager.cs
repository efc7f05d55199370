/*
 * Loads container rows from each file in CsvFiles under Config/EC into a lookup by ClassId.
 * GetInfo returns null for an unknown id.
 */
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    public class ContainerManager
    {
        private string[] CsvFiles = { "container.csv" };
        
        public static ContainerManager Instance = new ContainerManager();

        private Dictionary<int, ContainerInfo> InfoDict = new Dictionary<int, ContainerInfo>();


        public void Init()
        {
            InfoDict.Clear();

            foreach (var file in CsvFiles)
            {
                List<Dictionary<string, object>> csvInfos = CsvUtils.OpenCSVList("Config/EC/" + file);
                // A file that yields null ends Init at once, so files listed after it are not
                // loaded.
                if (csvInfos == null) return;
                var infoList = CsvUtils.Dict2ObjList<ContainerInfo>(csvInfos);
                foreach (var info in infoList)
                {
                    // A repeated ClassId across or within files throws here.
                    InfoDict.Add(info.ClassId, info);
                }
            }
        }
        
        public ContainerInfo GetInfo(int classId)
        {
            InfoDict.TryGetValue(classId, out ContainerInfo info);
            return info;
        }
    }
}
