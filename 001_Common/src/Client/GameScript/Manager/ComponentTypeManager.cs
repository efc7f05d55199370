/*
 * Lets component types be found by class name. Init collects every EcComponent subclass in the
 * executing assembly, direct or indirect, and GetComponentType returns null for names it did not
 * register.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common;

public class ComponentTypeManager
{
    public static ComponentTypeManager Instance = new ComponentTypeManager();

    private Dictionary<string, Type> TypeDict = new Dictionary<string, Type>();

    public void Init()
    {
        var compType = typeof(EcComponent);
        var types = Assembly.GetExecutingAssembly().GetTypes();
        foreach (var type in types)
        {
            if (type.IsSubclassOf(compType))
            {
                // Keys omit the namespace, so two subclasses with the same short name, or a second
                // Init call, make Add throw.
                TypeDict.Add(type.Name, type);
            }
        }
    }

    public Type GetComponentType(string name)
    {
        Type type;
        TypeDict.TryGetValue(name, out type);
        return type;
    }
}
