/*
 * Loads line navigation meshes listed by name in a text file, each from its own JSON file, and
 * serves them by numeric id. Each listed name must parse as an integer, used both as the file name
 * and as the id; Init clears the previous meshes first.
 */
using System.Collections.Generic;

namespace Common
{
    public class LineNavigationManager
    {
        public static LineNavigationManager Instance = new LineNavigationManager();

        private string ListFile = "Config/LineNav/files.txt";
        private string Path = "Config/LineNav/";
        private Dictionary<int, LNMesh> MeshDict = new Dictionary<int, LNMesh>();

        public void Init()
        {
            MeshDict.Clear();
            var list = ResourceUtils.LoadLines(ListFile);
            foreach (var v in list)
            {
                var mesh = JsonUtils.FromJson<LNMesh>(ResourceUtils.LoadText(Path + v + ".json"));
                var id = int.Parse(v);
                MeshDict.Add(id, mesh);
            }
        }

        public LNMesh GetMesh(int id)
        {
            MeshDict.TryGetValue(id, out var mesh);
            return mesh;
        }
    }
}
