/*
 * Timeline track that binds a GameObject and holds TlAnimatorParamClip clips.
 */
using UnityEngine;
using UnityEngine.Timeline;

[TrackColor(0.2394896f, 0.3411765f, 0.1413077f)]
[TrackClipType(typeof(TlAnimatorParamClip))]
[TrackBindingType(typeof(GameObject))]
public class TlAnimatorParamTrack : TrackAsset
{
}
