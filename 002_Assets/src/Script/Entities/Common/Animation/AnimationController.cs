/*
 * Drives an Animator through a manually evaluated PlayableGraph whose mixer input 0 is the
 * controller and whose other inputs are layered clips. PlayClip reuses the lowest free input from
 * 1 up, or adds one, and returns that index as the handle for SetClipWeight and StopClip. After a
 * weight change or stop, the next Update gives input 0 what remains of 1 after the clip weights,
 * then advances the graph by frame time times mySpeed. The other methods set Animator parameters
 * by name.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Animations;
using System.Collections.Generic;

public class AnimationController : MonoBehaviour
{
    public Animator myAnimator;
    public float mySpeed = 1;

    public PlayableGraph myGraph { get; set; }

    private AnimationMixerPlayable myMixer;
    /// <summary>
    /// Mixer inputs that hold a clip; input 0 is never in it.
    /// </summary>
    private List<int> myIndexList = new List<int>();
    private bool myWeightDirty = false;

    private void Awake()
    {
        myGraph = PlayableGraph.Create();
        // The graph advances only when Update calls Evaluate.
        myGraph.SetTimeUpdateMode(DirectorUpdateMode.Manual);
        var playableController = AnimatorControllerPlayable.Create(myGraph, myAnimator.runtimeAnimatorController);
        // disable Animator
        myAnimator.runtimeAnimatorController = null;
        myMixer = AnimationMixerPlayable.Create(myGraph);
        myMixer.AddInput(playableController, 0, 1);
        var playableOutput = AnimationPlayableOutput.Create(myGraph, "output", myAnimator);
        playableOutput.SetSourcePlayable(myMixer);
        // custom evaluate in Update
        myGraph.Play();
    }

    private void Update()
    {
        if (myWeightDirty)
        {
            float otherWeight = 0f;
            foreach (var index in myIndexList)
            {
                otherWeight += myMixer.GetInputWeight(index);
            }
            // Example: clips at 0.3 and 0.5 leave the controller 0.2; the result is not clamped,
            // so clip weights summing above 1 make it negative.
            myMixer.SetInputWeight(0, 1 - otherWeight);
            myWeightDirty = false;
        }
        myGraph.Evaluate(Time.deltaTime * mySpeed);
    }

    private void OnDestroy()
    {
        myGraph.Destroy();
    }

    public int PlayClip(AnimationClip clip, float speed = 1)
    {
        var playableClip = AnimationClipPlayable.Create(myGraph, clip);
        playableClip.SetSpeed(speed);
        // New clip inputs are connected with weight 0, so a clip has no effect until SetClipWeight
        // is called.
        int index = -1;
        for (int i = 1; i < myMixer.GetInputCount(); i++)
        {
            if (!myIndexList.Contains(i))
            {
                myMixer.ConnectInput(i, playableClip, 0);
                index = i;
                break;
            }
        }
        if (index == -1)
        {
            index = myMixer.AddInput(playableClip, 0);
        }
        myIndexList.Add(index);
        return index;
    }

    public void StopClip(int index)
    {
        var playable = myMixer.GetInput(index);
        myMixer.DisconnectInput(index);
        playable.Destroy();

        myIndexList.Remove(index);
        myWeightDirty = true;
    }

    public void SetClipWeight(int index, float weight)
    {
        myMixer.SetInputWeight(index, weight);
        myWeightDirty = true;
    }

    public void Run(float speed = 0)
    {
        myAnimator.SetFloat("speed", speed);
        myAnimator.SetBool("run", true);
        myAnimator.SetTrigger("run_trigger");
    }

    public void RunUpdateSpeed(float speed)
    {
        myAnimator.SetFloat("speed", speed);
    }

    public void RunEnd()
    {
        myAnimator.SetBool("run", false);
    }

    public void Fly()
    {
        myAnimator.SetBool("fly", true);
    }

    public void FlyEnd()
    {
        myAnimator.SetBool("fly", false);
    }

    public void Damage()
    {
        myAnimator.SetTrigger("damage");
    }

    public void Block()
    {
        myAnimator.SetTrigger("block");
    }

    public void Appear()
    {
        myAnimator.SetTrigger("appear");
    }
}
