/*
 * Tile subclass that carries a list of float weights and a list of sprites for the tile.
 */
using System.Collections.Generic;
using UnityEngine.Tilemaps;
using UnityEngine;

public class MyGroundTile : Tile
{
    public List<float> myWeights;            // 权重
    public List<Sprite> mySprites;            // 图片

    public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
    {

    }
}
