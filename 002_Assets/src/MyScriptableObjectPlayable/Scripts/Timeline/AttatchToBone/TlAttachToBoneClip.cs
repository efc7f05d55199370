/*
 * Timeline clip asset that clones template into a TlAttachToBoneBehaviour and sets its MyPlayable
 * from the graph's exposed references, which OnBehaviourPlay checks.
 */
using UnityEngine.Playables;
using UnityEngine;
using System;

[Serializable]
public class TlAttachToBoneClip : PlayableAsset
{
    public TlAttachToBoneBehaviour template = new TlAttachToBoneBehaviour();
    public ExposedReference<MyPlayable> myPlayable;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        var result = ScriptPlayable<TlAttachToBoneBehaviour>.Create(graph, template);
        result.GetBehaviour().myPlayable = myPlayable.Resolve(graph.GetResolver());
        return result;
    }
}
