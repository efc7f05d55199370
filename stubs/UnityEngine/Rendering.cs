// Stand-in for UnityEngine's rendering types (Camera, Canvas, renderers, meshes, sprites, GUI, Bloom, PostProcessLayer, tiles): plain holders that draw nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first enabled camera on any active object, while Unity's Camera.main takes
        /// only an enabled camera tagged MainCamera, so a scene without that tag gives null in
        /// Unity but a camera here.
        /// </summary>
        public static Camera main => PlayerLoop.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // A fixed number of screen points a world unit, as a phone's camera shows a few metres across some hundreds of points.
        // A screen point's ray runs along the camera's view through its world point, from the camera's side (Far before it).
        const float PointsPerUnit = 100, Far = 100;

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 view = transform.rotation * Vector3.forward;
            return new Ray { origin = ScreenToWorldPoint(position) - view * Far, direction = view };
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) => position / PointsPerUnit;
        public Vector3 WorldToScreenPoint(Vector3 position) => position * PointsPerUnit;
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
        public Rect textureRect { get; } = new Rect(0, 0, 100, 100);
    }

    public class Mesh : Object
    {
        public int subMeshCount { get; private set; } = 1;

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) => subMeshCount = mergeSubMeshes ? 1 : combine.Length;
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
    }

    public class Renderer : Component
    {
        public Material[] materials { get; set; } = new Material[0];
        /// <summary>
        /// Both properties give the same array here; in Unity, reading materials gives per-renderer
        /// copies, while sharedMaterials gives the assets themselves.
        /// </summary>
        public Material[] sharedMaterials => materials;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public static class LayerMask
    {
        static readonly List<string> Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        // Names that no built-in layer has get the next free user layer.
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name that no layer has; here the name is appended instead, so
            // the first unknown name gets 8 and the next gets 9.
            if (!Names.Contains(layerName))
            {
                Names.Add(layerName);
            }
            return Names.IndexOf(layerName);
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyle(string styleName)
        {
        }

        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static bool Button(Rect position, string text, GUIStyle style) => false;
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeParameter<T>
    {
        public T value { get; set; }
    }

    public class VolumeComponent : ScriptableObject
    {
    }
}

namespace UnityEngine.Rendering.Universal
{
    public sealed class Bloom : VolumeComponent
    {
        public readonly VolumeParameter<float> threshold = new VolumeParameter<float>();
        public readonly VolumeParameter<float> intensity = new VolumeParameter<float>();
        public readonly VolumeParameter<float> scatter = new VolumeParameter<float>();
        public readonly VolumeParameter<Color> tint = new VolumeParameter<Color>();
        public readonly VolumeParameter<float> dirtIntensity = new VolumeParameter<float>();
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessLayer : Behaviour
    {
    }
}

namespace UnityEngine.Tilemaps
{
    public struct TileData
    {
    }

    public interface ITilemap
    {
    }

    public abstract class TileBase : ScriptableObject
    {
        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
        }
    }

    public class Tile : TileBase
    {
    }
}
