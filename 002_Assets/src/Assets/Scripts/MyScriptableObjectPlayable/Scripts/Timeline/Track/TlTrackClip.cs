/*
 * Timeline clip asset that clones template into a TlTrackBehaviour and gives it the MyPlayable
 * resolved from the graph's exposed references.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

[Serializable]
public class TlTrackClip : PlayableAsset
{
    public TlTrackBehaviour template = new TlTrackBehaviour();
    public ExposedReference<MyPlayable> myPlayable;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        var result = ScriptPlayable<TlTrackBehaviour>.Create(graph, template);
        result.GetBehaviour().myPlayable = myPlayable.Resolve(graph.GetResolver());
        return result;
    }
}
