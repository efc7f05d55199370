/*
 * Holds an inspector-set list of equipment positions for a toggle object.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

public class EquipPosToggle : MonoBehaviour {
    public List<EquipPos> myEquipPos;
}
