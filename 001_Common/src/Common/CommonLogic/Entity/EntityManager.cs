/*
 * Builds entity prototypes from the JSON files named in json_files.txt. Each prototype is kept
 * both as a shared prefab and as serialized bytes. InstantiateEntity deserializes those bytes to
 * give a separate entity on every call, while GetPrefab returns the shared prototype for component
 * lookups. Init must run before either is used.
 */
using System.Collections.Generic;

namespace Common
{
    public class EntityManager
    {
        public const string CLASS_ID = "class_id";
        public const string COMPONENTS = "components";
        
        public static EntityManager Instance = new EntityManager();

        private string JsonSetFile = "json_files.txt";
        
        // key-classId
        private Dictionary<int, EcEntity> EntityDict = new Dictionary<int, EcEntity>();
        // key-classId
        private Dictionary<int, byte[]> SerializedEntityDict = new Dictionary<int, byte[]>();

        /// <summary>
        /// 组件实体初始化
        /// </summary>
        public void Init()
        {
            SerializedEntityDict.Clear();
            EntityDict.Clear();

            var serializedTxt = ResourceUtils.LoadText("Config/EC/" + JsonSetFile);
            // The list is read as a set, so a file name listed twice loads only once.
            var jsonFileList = JsonUtils.FromJson<HashSet<string>>(serializedTxt);
            foreach (var jsonFile in jsonFileList)
            {
                var path = "Config/EC/" + jsonFile;
                // Fills this manager's own dictionaries; the overload accepts any pair of
                // dictionaries.
                Init(path, EntityDict, SerializedEntityDict);
            }
        }

        /// <summary>
        /// 组件实体初始化
        /// </summary>
        public void Init(string jsonFile, 
            Dictionary<int, EcEntity> entityDict,
            Dictionary<int, byte[]> serializedEntityDict)
        {
            var text = ResourceUtils.LoadText(jsonFile);
            var wrapper = JsonUtils.FromJson<EcEntityWrapper>(text);
            var entity = wrapper.To();
            // A class id already present throws here, so two files must not define the same
            // entity.
            entityDict.Add(entity.ClassId, entity);
            var bytes = SerializeUtils.SerializeSafe(entity);
            serializedEntityDict.Add(entity.ClassId, bytes);
        }
        
        /// <summary>
        /// 实例化
        /// </summary>
        public EcEntity InstantiateEntity(int classId)
        {
            if (!SerializedEntityDict.TryGetValue(classId, out byte[] bytes))
            {
                // An unknown class id returns null rather than throwing.
                return null;
            }

            // Deserializing the stored bytes builds a new object graph, so changes to the result
            // do not reach the prefab; BindInfos then runs on that new instance.
            var entity = SerializeUtils.DeserializeSafe(bytes) as EcEntity;
            entity.BindInfos();
            return entity;
        }
        
        /// <summary>
        /// 获取实例原型
        /// </summary>
        public EcEntity GetPrefab(int classId)
        {
            EntityDict.TryGetValue(classId, out var entity);
            return entity;
        }

        public EcComponent GetPrefab(int classId, System.Type type)
        {
            var entity = GetPrefab(classId);
            if (entity == null)
                return null;
            return entity.GetComponent(type);
        }
        
        public T GetPrefab<T>(int classId) where T : EcComponent
        {
            var entity = GetPrefab(classId);
            if (entity == null)
                return null;
            return entity.GetComponent<T>();
        }
    }
}
