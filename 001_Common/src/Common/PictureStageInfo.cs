/*
 * One picture stage row: the stage and its picture, a position, two icons and a window name.
 */
using UnityEngine;

namespace Common
{
    public class PictureStageInfo {
        public int StageId;
        public int PictureId;
        public Vector2 Pos;
        public string Icon;
        public string UnActivedIcon;
        public string WindowName;
    }
}
