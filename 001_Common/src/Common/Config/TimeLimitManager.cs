/*
 * Loads time limits from time_limit_config.csv, keeping only rows whose type is
 * TimeLimitType.Show, each with an optional enable and disable time taken as UTC. IsItemLimit
 * tells whether an id is outside its configured window at a given time; an id with no row is never
 * limited.
 */
using MyUtils;
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 上线时间
    /// </summary>
     public class TimeLimitInfo
     {
         public TimeLimitType LimitType;

         public int Id;

         public bool HasEnableTime;
         public DateTime EnableTime;

         public bool HasDisableTime;
         public DateTime DisableTime;
     }

     public class TimeLimitManager
     {
         public static TimeLimitManager Instance = new TimeLimitManager();

         const string myConfigCsvFile = "Config/time_limit_config.csv";

         public Dictionary<int, TimeLimitInfo> myCollectionLimitConfig
              = new Dictionary<int, TimeLimitInfo>();

         public void Init()
         {
             var list = CsvUtils.OpenCSVList(myConfigCsvFile);

             foreach (var item in list)
             {
                 // Enum.Parse throws on an unknown type name; rows of any other type are parsed
                 // but dropped, so only Show limits are ever checked.
                 if ((int)(TimeLimitType)Enum.Parse(typeof(TimeLimitType), (string)item["type"]) == (int)TimeLimitType.Show)
                 {
                     TimeLimitInfo info = new TimeLimitInfo();

                     info.Id = (int)item["id"];

                     object str;
                     // If the enable_time key is absent, HasEnableTime stays false and that bound
                     // is not checked.
                     if (item.TryGetValue("enable_time", out str))
                     {
                         info.HasEnableTime = true;
                         info.EnableTime = DateTime.Parse((string)str);
                         // For a string with no offset, Parse yields an Unspecified kind;
                         // SpecifyKind relabels it as UTC without shifting the clock value.
                         info.EnableTime = DateTime.SpecifyKind(info.EnableTime, DateTimeKind.Utc);
                     }

                     if (item.TryGetValue("disable_time", out str))
                     {
                         info.HasDisableTime = true;
                         info.DisableTime = DateTime.Parse((string)str);
                         info.DisableTime = DateTime.SpecifyKind(info.DisableTime, DateTimeKind.Utc);
                     }

                     myCollectionLimitConfig.Add(info.Id, info);
                 }
             }
         }

         public bool IsItemLimit(int id, DateTime time)
         {
             TimeLimitInfo info;
             if (myCollectionLimitConfig.TryGetValue(id, out info))
             {
                 // Both bounds are exclusive: with EnableTime 10:00, a time of 09:59 is limited
                 // but 10:00 is not; with DisableTime 12:00, 12:01 is limited. DateTime comparison
                 // ignores Kind, so a local time passed in is compared as if it were UTC.
                 if (info.HasEnableTime && info.EnableTime > time)
                 {
                     return true;
                 }

                 if (info.HasDisableTime && info.DisableTime < time)
                 {
                     return true;
                 }
             }

             return false;
         }

     }
}
