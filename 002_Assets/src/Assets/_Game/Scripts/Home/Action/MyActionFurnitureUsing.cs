/*
 * Empty action view over ActionFurnitureUsingComponent; adds no behaviour of its own.
 */
using Common;
using UnityEngine;

public class MyActionFurnitureUsing : MyActionBase<ActionFurnitureUsingComponent>
{
}
