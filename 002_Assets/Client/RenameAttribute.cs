/*
 * Field attribute carrying a single display name string.
 */
using System;

// 检视面板里字段显示的名字
[AttributeUsage(AttributeTargets.Field)]
public class RenameAttribute : Attribute
{
    public string Name;

    public RenameAttribute(string name)
    {
        Name = name;
    }
}
