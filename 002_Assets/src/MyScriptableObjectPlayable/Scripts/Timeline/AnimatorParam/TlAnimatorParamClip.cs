/*
 * Timeline clip asset that clones its template settings into a TlAnimatorParamBehaviour for each
 * graph.
 */
using UnityEngine.Playables;
using UnityEngine;
using System;

[Serializable]
public class TlAnimatorParamClip : PlayableAsset
{
    public TlAnimatorParamBehaviour template = new TlAnimatorParamBehaviour();

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        return ScriptPlayable<TlAnimatorParamBehaviour>.Create(graph, template);
    }
}
