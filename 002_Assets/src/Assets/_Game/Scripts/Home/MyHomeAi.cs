/*
 * Empty view-side wrapper over HomeAiComponent and its info; no added behaviour.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class MyHomeAi : MyComponent<HomeAiComponent, HomeAiComponentInfo>
{
}
