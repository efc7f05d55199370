/*
 * Loads pictures and the stages placed on them from two CSV files, links each stage into its
 * picture's StageList, and serves lookups by picture, stage or map id. Pictures load first because
 * the stage pass looks up each stage's picture. Init clears both tables before loading.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class PictureInfo {
        public int PictureId;
        public int MapId;
        public Vector2 Pos;
        public List<int> StageList;
        public string BgImage;
    }

    public class PictureStageManager
    {
        public static PictureStageManager Instance = new PictureStageManager();

        private const string CsvFile = "Config/picture.csv";
        private const string StageCsvFile = "Config/picture_stage.csv";

        public Dictionary<int, PictureInfo> PictureInfoDict = new Dictionary<int, PictureInfo>();
        public Dictionary<int, PictureStageInfo> StageInfoDict = new Dictionary<int, PictureStageInfo>();

        public void Init()
        {
            PictureInfoDict.Clear();
            StageInfoDict.Clear();

            var infoDictList = CsvUtils.OpenCSVList(CsvFile);
            var infoList = CsvUtils.Dict2ObjList<PictureInfo>(infoDictList);
            foreach (var v in infoList)
            {
                PictureInfoDict.Add(v.PictureId, v);
            }

            var infoDictList2 = CsvUtils.OpenCSVList(StageCsvFile);
            var infoList2 = CsvUtils.Dict2ObjList<PictureStageInfo>(infoDictList2);
            foreach (var v in infoList2)
            {
                StageInfoDict.Add(v.StageId, v);
                // A stage whose picture id is not loaded gets null here, and the next line throws.
                var picture = GetPictureInfo(v.PictureId);
                // StageList is created on first use, so a picture without stages keeps a null list
                // unless the CSV filled it.
                if (picture.StageList == null)
                {
                    picture.StageList = new List<int>();
                }
                // Stages are appended in stage CSV row order.
                picture.StageList.Add(v.StageId);
            }
        }

        public PictureInfo GetPictureInfo(int pictureId)
        {
            PictureInfoDict.TryGetValue(pictureId, out var info);
            return info;
        }

        public PictureStageInfo GetStageInfo(int stageId)
        {
            StageInfoDict.TryGetValue(stageId, out var info);
            return info;
        }

        /// <summary>
        /// 通过地图id获取PictureId
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns>-1为无这张地图</returns>
        public int GetPictureByMapId(int mapId)
        {
            // Linear scan; when several pictures share a map id, the first in enumeration order is
            // returned.
            foreach (var v in PictureInfoDict)
            {
                if (v.Value.MapId == mapId)
                    return v.Key;
            }
            return -1;
        }
    }
}
