/*
 * Wears this equipment's parts on an agent: every part for PlayerViewPart.None, otherwise only
 * parts of that view part; each is activated and worn, and the worn parts are returned.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

public class Equip : MonoBehaviour
{
    public List<EquipPart> PartList;

    public List<EquipPart> Attach(MyEquipAgent equipAgent, PlayerViewPart viewPart = PlayerViewPart.None)
    {
        List<EquipPart> wearList = new List<EquipPart>();
        foreach (var part in PartList)
        {
            if (viewPart == PlayerViewPart.None || part.ViewPart == viewPart)
            {
                part.gameObject.SetActive(true);
                part.Wear(equipAgent);
                wearList.Add(part);
            }
        }
        return wearList;
    }
}
