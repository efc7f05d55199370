/*
 * Timeline track that binds a Transform, accepts TlTrackClip clips, and creates a
 * TlTrackMixerBehaviour with one input per clip to blend them.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

// 用于动态混合AnimationTrack

[TrackColor(0.855f, 0.8623f, 0.87f)]
[TrackClipType(typeof(TlTrackClip))]
[TrackBindingType(typeof(Transform))]
public class TlTrackTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        return ScriptPlayable<TlTrackMixerBehaviour>.Create(graph, inputCount);
    }
}
