/*
 * Status view over StatusDieComponent; adds nothing beyond the base's myStatus.
 */
using Common;
using UnityEngine;

public class MyStatusDie : MyStatusBase<StatusDieComponent>
{
}
