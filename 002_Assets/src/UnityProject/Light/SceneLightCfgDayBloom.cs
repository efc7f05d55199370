/*
 * Closes the generic per-weather settings list over bloom, giving a concrete serializable type.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneLightCfgDayBloom : SceneLightCfgDay<SceneLightCfgBloom>
{
}
