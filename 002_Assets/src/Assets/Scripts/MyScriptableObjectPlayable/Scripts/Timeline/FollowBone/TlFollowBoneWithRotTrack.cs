/*
 * Timeline track that binds a Transform, accepts TlFollowBoneClip clips, and blends them with a
 * TlFollowBoneMixerBehaviour created with one input per clip.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

[TrackColor(0.9454092f, 0.9779412f, 0.3883002f)]
[TrackClipType(typeof(TlFollowBoneClip))]
[TrackBindingType(typeof(Transform))]
public class TlFollowBoneWithRotTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        return ScriptPlayable<TlFollowBoneMixerBehaviour>.Create(graph, inputCount);
    }
}
