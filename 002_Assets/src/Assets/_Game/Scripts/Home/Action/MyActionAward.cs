/*
 * Empty action view over ActionAwardComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyActionAward : MyActionBase<ActionAwardComponent>
{
}
