/*
 * Timeline track that binds a Transform and holds TlAttachToBoneClip clips.
 */
using UnityEngine;
using UnityEngine.Timeline;

[TrackColor(0.1394896f, 0.4411765f, 0.3413077f)]
[TrackClipType(typeof(TlAttachToBoneClip))]
[TrackBindingType(typeof(Transform))]
public class TlAttachToBoneTrack : TrackAsset
{
}
