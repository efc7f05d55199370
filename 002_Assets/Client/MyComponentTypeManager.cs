/*
 * Init scans the running assembly and picks each concrete MyComponent subclass whose direct base
 * is generic. For each one it walks up the bases to the MyComponent<,> that names the EC type,
 * then records EC type to that class. GetMyComponentType returns null for unknown types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

// EcComponent 类型 → 表现它的 MyComponent<T, TInfo> 类型（直接继承泛型基类的那个，不算它的子类）
public class MyComponentTypeManager
{
    public static MyComponentTypeManager Instance = new MyComponentTypeManager();

    private Dictionary<Type, Type> TypeDict = new Dictionary<Type, Type>();

    public void Init()
    {
        foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
        {
            if (type.IsAbstract || type.IsGenericTypeDefinition || !type.BaseType.IsGenericType || !type.IsSubclassOf(typeof(MyComponent)))
            {
                continue;
            }
            for (Type t = type; t != typeof(MyComponent); t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(MyComponent<,>))
                {
                    // If two classes name the same EC type, the one that comes first from GetTypes
                    // is kept.
                    if (!TypeDict.ContainsKey(t.GetGenericArguments()[0]))
                    {
                        TypeDict.Add(t.GetGenericArguments()[0], type);
                    }
                    break;
                }
            }
        }
    }

    public Type GetMyComponentType(Type ecType)
    {
        Type type;
        TypeDict.TryGetValue(ecType, out type);
        return type;
    }
}
