/*
 * Timeline clip asset that clones template into a TlFollowBoneBehaviour and injects the MyPlayable
 * resolved from the graph's exposed references, which OnBehaviourPlay requires.
 */
using UnityEngine.Playables;
using UnityEngine;
using System;

[Serializable]
public class TlFollowBoneClip : PlayableAsset
{
    public TlFollowBoneBehaviour template = new TlFollowBoneBehaviour();
    public ExposedReference<MyPlayable> myPlayable;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        var result = ScriptPlayable<TlFollowBoneBehaviour>.Create(graph, template);
        result.GetBehaviour().myPlayable = myPlayable.Resolve(graph.GetResolver());
        return result;
    }
}
