/*
 * Empty action view over ActionHomeAwardComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyActionHomeAward : MyActionBase<ActionHomeAwardComponent>
{
}
