/*
 * Loads profession rows from the profession CSV into a dictionary keyed by Profession and serves
 * lookups through one shared static instance. Init must run before GetInfo, which returns null for
 * an unknown profession.
 */
using MyCommon;
using System.Collections.Generic;

namespace Common
{
    public class ProfessionManager
    {
        public static ProfessionManager Instance = new ProfessionManager();

        private const string CsvFile = "Config/profession.csv";

        public void Init()
        {
            // Clearing first lets Init be rerun without Add throwing on keys from an earlier load;
            // a duplicate Profession within one file still throws.
            InfoDict.Clear();
            foreach (var info in CsvUtils.Dict2ObjList<ProfessionInfo>(CsvUtils.OpenCSVList(CsvFile)))
            {
                InfoDict.Add(info.Profession, info);
            }
        }

        public ProfessionInfo GetInfo(Profession profession)
        {
            ProfessionInfo info = null;
            InfoDict.TryGetValue(profession, out info);
            return info;
        }

        Dictionary<Profession, ProfessionInfo> InfoDict = new Dictionary<Profession, ProfessionInfo>();
    }
}
