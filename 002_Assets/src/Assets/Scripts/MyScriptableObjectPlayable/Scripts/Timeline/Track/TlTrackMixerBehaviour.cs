/*
 * Mixer for TlTrackTrack. Each frame it converts every clip's local time into 0..1 progress,
 * weights the poses that TlTrackBehaviour returns, gives the remaining weight to the bound
 * Transform's current pose, and writes the blend back.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TlTrackMixerBehaviour : PlayableBehaviour
{
    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        var particle = playerData as Transform;
        // Does nothing when no Transform is bound to the track.
        if (particle == null)
            return;

        var originPos = particle.position;
        var originRot = particle.rotation;
        var originScale = particle.localScale;
        var inputCount = playable.GetInputCount();                      // 同时只有2个生效
        float totalWeight = 0;
        var resultPos = Vector3.zero;
        var resultRot = new Quaternion(0, 0, 0, 0);
        var resultScale = Vector3.zero;
        for (int a = 0; a < inputCount; ++a)
        {
            var inputPlayable = (ScriptPlayable<TlTrackBehaviour>)playable.GetInput(a);
            var input = inputPlayable.GetBehaviour();
            var duration = inputPlayable.GetDuration();
            // Progress is time divided by duration, so a zero-length clip is rejected with an
            // exception instead of dividing by zero.
            if (Mathf.Approximately((float)duration, 0f))
                throw new UnityException($"A {nameof(TlTrackMixerBehaviour)} cannot have a duration of zero.");

            var time = inputPlayable.GetTime();
            float inputWeight = playable.GetInputWeight(a);                          // m_InputWeightsFromMixer和m_InputWeightsUserSet相乘
            totalWeight += inputWeight;

            // 混合每个input的结果
            input.Evalute((float)(time / duration), out var pos, out var rot, out var scale);
            resultPos += pos * inputWeight;
            resultRot = UnityUtils.AddQuaternions(resultRot, UnityUtils.ScaleQuaternion(rot, inputWeight));
            resultScale += scale * inputWeight;
        }

        // The weight the clips leave over, 1 - totalWeight, keeps the Transform's own values. For
        // example, a total weight of 0.6 keeps 0.4 of the original position and scale.
        resultPos += originPos * (1 - totalWeight);
        var originRotToSum = UnityUtils.ScaleQuaternion(originRot, 1 - totalWeight);
        resultRot = UnityUtils.AddQuaternions(resultRot, originRotToSum);
        resultScale += originScale * (1 - totalWeight);

        particle.position = resultPos;
        particle.rotation = resultRot;
        particle.localScale = resultScale;
    }
}
