/*
 * Small inspector-driven helpers: data holders for a string or item types, and setters that show
 * objects or pick colors from a value.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

// 挂在界面物件上的字符串参数
public class StringParam : MonoBehaviour
{
    public string Param;
}

// 页签对应的物品类型
public class ItemTypesToggle : MonoBehaviour
{
    public List<ItemType> myTypes;
}

// 按物品类型显示对应的物件
public class ItemTypeObj : MonoBehaviour
{
    public List<ItemType> myTypes;
    public List<GameObject> myObjs;

    public void Init(ItemType type)
    {
        for (int i = 0; i < myObjs.Count; i++)
        {
            // Objects and types pair by index, so myTypes needs at least as many entries as
            // myObjs; several objects may show for one type.
            myObjs[i].SetActive(myTypes[i] == type);
        }
    }
}

// 按条件显示两个物件之一
public class ConditionObj : MonoBehaviour
{
    public GameObject myTrueObj;
    public GameObject myFalseObj;

    public void SetValue(bool value)
    {
        myTrueObj.SetActive(value);
        // Exactly one of the two objects is active afterward.
        myFalseObj.SetActive(!value);
    }
}

// 按条件给图形上色
public class ConditionColor : MonoBehaviour
{
    public List<Graphic> myGraphics;
    public Color myTrueColor = Color.white;
    public Color myFalseColor = Color.black;

    public void SetValue(bool value)
    {
        myGraphics.ForEach(g => g.color = value ? myTrueColor : myFalseColor);
    }
}
