/*
 * Plays single clips over an Animator's controller through a PlayableGraph. Port 0 of a
 * three-input mixer holds the controller, and ports 1 and 2 take turns holding the current clip.
 * PlayAnim destroys the clip on the current port, moves to the other clip port, connects the new
 * clip at full weight and zeroes every other port; a non-looping clip schedules StopAnim after its
 * length. StopAnim removes the clip and gives all weight back to the controller. The graph is
 * built in Awake and destroyed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Playables;
using UnityEngine.Animations;
using DG.Tweening;
using System.Collections;

public class AnimationAgent : MonoBehaviour
{
    public Animator myAnimator;
    public float myFadeTime = 0.15f;

    public PlayableGraph myGraph { get; set; }

    private Dictionary<int, AnimationClipPlayable> myPlayableDict = new Dictionary<int, AnimationClipPlayable>();

    private AnimatorControllerPlayable myController;
    private AnimationPlayableOutput myOutput;
    private AnimationMixerPlayable myMixer;
    /// <summary>
    /// Starts at 1, so the first PlayAnim uses port 2; later calls alternate 1, 2, 1, ... because
    /// reaching 3 wraps to 1.
    /// </summary>
    private int myCurMixerPort = 1;
    private const int MaxMixerPort = 3;

    private Coroutine myEndAnimCoro;
    private void Awake()
    {
        myGraph = PlayableGraph.Create();
        myOutput = AnimationPlayableOutput.Create(myGraph, "output", myAnimator);
        myMixer = AnimationMixerPlayable.Create(myGraph, MaxMixerPort);
        myOutput.SetSourcePlayable(myMixer);
        myController = AnimatorControllerPlayable.Create(myGraph, myAnimator.runtimeAnimatorController);
        myGraph.Connect(myController, 0, myMixer, 0);
        myGraph.Play();
        myMixer.SetInputWeight(0, 1); // controller weight = 1
        for (int i = 1; i < MaxMixerPort; i++)
        {
            myMixer.SetInputWeight(i, 0);
        }
    }

    private void OnDestroy()
    {
        myGraph.Destroy();
    }

    private AnimationClipPlayable GetPlayable(int index)
    {
        myPlayableDict.TryGetValue(index, out AnimationClipPlayable palyable);
        return palyable;
    }

    public void PlayAnim(AnimationClip clip, float fadeTime = -1.0f)
    {
        // Runs before the port index moves, because RemoveCurPlayable reads myCurMixerPort to find
        // the clip being replaced.
        RemoveCurPlayable();

        // find a mixer port that is not in use
        myCurMixerPort++;
        if (myCurMixerPort >= MaxMixerPort)
        {
            myCurMixerPort = 1;
        }

        var playable = AnimationClipPlayable.Create(myGraph, clip);
        myGraph.Connect(playable, 0, myMixer, myCurMixerPort);
        myMixer.SetInputWeight(myCurMixerPort, 1);
        for (int i = 0; i < MaxMixerPort; i++)
        {
            if (i != myCurMixerPort)
            {
                myMixer.SetInputWeight(i, 0);
            }
        }

        // Looping clips get no timed stop and play until StopAnim or the next PlayAnim.
        if (!clip.isLooping)
        {
            myEndAnimCoro = StartCoroutine(DelayStopAnim(clip.length));
        }
    }

    private IEnumerator DelayStopAnim(float time)
    {
        yield return new WaitForSeconds(time);
        StopAnim();
    }

    private void RemoveCurPlayable()
    {
        if (myEndAnimCoro != null)
        {
            StopCoroutine(myEndAnimCoro);
        }
        var curPlayable = myMixer.GetInput(myCurMixerPort);
        // Not valid when nothing is connected on the port, e.g. port 1 on the first PlayAnim.
        if (curPlayable.IsValid())
        {
            myGraph.DestroySubgraph(curPlayable);
        }
    }

    public void StopAnim()
    {
        RemoveCurPlayable();

        myMixer.SetInputWeight(0, 1); // controller weight = 1
        for (int i = 1; i < MaxMixerPort; i++)
        {
            myMixer.SetInputWeight(i, 0);
        }
    }

    private IEnumerator Fade(int portIndex, float fadeTime)
    {
        List<float> weights = new List<float>();
        for (int i = 0; i < myMixer.GetInputCount(); i++)
        {
            weights.Add(myMixer.GetInputWeight(i));
        }
        var time = 0.0f;
        while (time < fadeTime)
        {
            time += Time.deltaTime;
            for (int i = 0; i < myMixer.GetInputCount(); i++)
            {
            }
            yield return 0;
        }
    }
}
