using UnityEngine.Playables;
using UnityEngine;
using UnityEngine.Animations;

//Another scripted behaviour that will play animations one after another.
//Each clip existing in the array will be played in turn forever.
public class AnimQueuePlayable : PlayableBehaviour
{
    /// <summary>
    /// Starts at -1 so the first PrepareFrame, with m_TimeToNextClip still at 0, advances to clip
    /// 0.
    /// </summary>
    int m_CurrentClipIndex = -1;
    float m_TimeToNextClip;
    Playable mixer;

    //This should be called wherever the AnimationClipPlayable script is,
    //as we need the script to make the mixer wherever this is set to run in the PlayableGraph.
    public void Initialize(AnimationClip[] clipsToPlay, Playable owner, PlayableGraph graph)
    {
        //The AnimationClipPlayable calling this only has one input, since its only generating an output for the clip. 
        owner.SetInputCount(1);
        // One mixer input per clip; an empty array gives zero inputs, which PrepareFrame treats as
        // nothing to play.
        mixer = AnimationMixerPlayable.Create(graph, clipsToPlay.Length);
        //Connect the input of the AnimationClip'sPlayableGraph to the empty mixer
        graph.Connect(mixer, 0, owner, 0);
        //Set the clip's output's weight to 1, so it passes through
        owner.SetInputWeight(0, 1.0f);
        //Cycle through the clipsToPlay array and create AnimationClipPlayables for each clip in there. Connect each to the mixer, and make them all play when triggered.
        for (int i = 0; i < mixer.GetInputCount(); i++)
        {
            graph.Connect(AnimationClipPlayable.Create(graph, clipsToPlay[i]), 0, mixer, i);
            mixer.SetInputWeight(i, 1.0f);
        }
    }

    //I want to play the next clip (index decides playback. When the index is at the end of the array, make it reset)
    public override void PrepareFrame(Playable owner, FrameData info)
    {
        if (mixer.GetInputCount() == 0)
            return; //Invalid state

        //Change clip according to clip time length.
        m_TimeToNextClip -= info.deltaTime;
        if (m_TimeToNextClip <= 0.0f) //Next clip! Time to loop back around to 0 if we're at the end of the array.
        {
            m_CurrentClipIndex++;
            if (m_CurrentClipIndex >= mixer.GetInputCount())
                m_CurrentClipIndex = 0;
            //Grab the next clip in the array for playback. 
            AnimationClipPlayable nextClip = (AnimationClipPlayable)mixer.GetInput(m_CurrentClipIndex);
            //Rewind the clip to just at the start of its playback (so it doesn't start midway before activating), and set the clip to next to play.
            nextClip.SetTime(0);
            // The countdown resets to the clip's length, so each clip plays once through before
            // the next; e.g. clips of 1s and 2s alternate on a 3s cycle.
            m_TimeToNextClip = nextClip.GetAnimationClip().length;
        }

        //Loop through the mixer's AnimationClipPlayable inputs. If the playable is the one we want to be playing, set its weight to 1.
        for (int i = 0; i < mixer.GetInputCount(); i++)
        {
            // Only the current clip keeps weight 1, overriding the all-ones weights set in
            // Initialize.
            if (i == m_CurrentClipIndex)
                mixer.SetInputWeight(i, 1.0f);
            else
                mixer.SetInputWeight(i, 0.0f);
        }
    }
}
