/*
 * Converts an entity between two forms. In the JSON-friendly form, each component info is stored
 * as a JSON string under its component name; the other form is a live EcEntity.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common
{
    public class EcEntityWrapper
    {
        public int                      ClassId;
        
        public Dictionary<string, string> InfoDict = new Dictionary<string, string>();
        
        /// <summary>
        /// 序列化
        /// </summary>
        public void From(int classId, Dictionary<string, EcComponentInfo> infoDict)
        {
            ClassId = classId;

            foreach (var pair in infoDict)
            {
                // Add throws on a key the wrapper already holds, so calling From twice with the
                // same component names fails.
                InfoDict.Add(pair.Key, JsonUtils.ToJson(pair.Value));
            }
        }
        
        /// <summary>
        /// 反序列化
        /// </summary>
        public EcEntity To()
        {
            var entity = new EcEntity();
            entity.ClassId = ClassId;
            foreach (var pair in InfoDict)
            {
                // Types are found by naming convention: a key "X" must match the classes
                // Common.XComponent and Common.XComponentInfo in the executing assembly.
                Type componentType = Assembly.GetExecutingAssembly().GetType("Common." + pair.Key + "Component", false);
                EcComponent component =
                    Activator.CreateInstance(componentType) as EcComponent;
                // An empty or null string leaves the component without info.
                if (!string.IsNullOrEmpty(pair.Value))
                {
                    Type infoType = Assembly.GetExecutingAssembly().GetType("Common." + pair.Key + "ComponentInfo", false);
                    EcComponentInfo infoInst = JsonUtils.FromJson(pair.Value, infoType) as EcComponentInfo;
                    if (infoInst != null)
                    {
                        // Init runs on the info only after its fields are filled from JSON.
                        infoInst.Init();
                    }
                    component._Info = infoInst;
                }
                entity.AddComponent(component);
            }
            return entity;
        }
        
    }
}
