/*
 * Status view over StatusPropComponent and its info; adds nothing beyond base.
 */
using Common;
using UnityEngine;

public class MyStatusProp : MyStatusBase<StatusPropComponent, StatusPropComponentInfo>
{
}
