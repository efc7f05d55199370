/*
 * Loads property config rows into a dictionary keyed by PropType, then uses them to list
 * properties by catalog and to turn stored integer values into display text. GetText picks the
 * format from the row's flags: Percent wins over Float, and with neither set the plain integer is
 * printed. Init must run before any lookup.
 */
using System;
using System.Collections.Generic;
using MyCommon;

namespace Common
{
    public class PropCfgManager
    {
        public static PropCfgManager Instance = new PropCfgManager();

        private const string CsvFile = "Config/prop_cfg.csv";

        public void Init()
        {
            InfoDict.Clear();
            foreach (var info in CsvUtils.Dict2ObjList<PropCfgInfo>(CsvUtils.OpenCSVList(CsvFile)))
            {
                InfoDict.Add(info.PropType, info);
            }
        }

        public PropCfgInfo GetInfo(PropType propType)
        {
            PropCfgInfo info = null;
            InfoDict.TryGetValue(propType, out info);
            return info;
        }

        public string GetText(PropType propType, int val)
        {
            // The PropType must be in the loaded file: GetInfo gives null otherwise and reading
            // info.Percent would throw.
            PropCfgInfo info = this.GetInfo(propType);
            if (info.Percent)
            {
                return GetPercentText(val);
            }
            else if (info.Float)
            {
                float fVal = Formula.Int2Float(val);
                string text;
                // Values below 0.1 in magnitude get a third decimal so small fractions do not
                // collapse, e.g. 0.005 prints as 0.005 rather than 0.01; both formats drop
                // trailing zeros.
                if (System.Math.Abs(fVal) >= 0.1f)
                {
                    text = fVal.ToString("#0.##");
                }
                else
                {
                    text = fVal.ToString("#0.###");
                }

                return text;
            }

            return val.ToString();
        }

        public string GetPercentText(int val)
        {
            // Scales to a percent and rounds to a whole number; Math.Round uses banker's rounding,
            // so 12.5 becomes 12 and 13.5 becomes 14.
            return ((int)System.Math.Round(Formula.Int2Float(val) * 100)).ToString() + "%";
        }

        public List<PropType> GetPropsByCatalog(PropCatalog catalog)
        {
            List<PropType> propList = new List<PropType>();
            // Scans every row, so the order follows dictionary enumeration, and a catalog with no
            // rows gives an empty list, never null.
            foreach (var it in this.InfoDict)
            {
                if (it.Value.Catalog == catalog)
                {
                    propList.Add(it.Key);
                }
            }
            return propList;
        }

        Dictionary<PropType, PropCfgInfo> InfoDict = new Dictionary<PropType, PropCfgInfo>();
    }
}
