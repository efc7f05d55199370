/*
 * Character view component that falls back to the AnimationController on the same object when none
 * is assigned.
 */
using Common;
using UnityEngine;

public class MyCharacter : MyComponent<CharacterComponent>
{
    public AnimationController myAnimationController;

    protected override void Awake()
    {
        base.Awake();
        if (myAnimationController == null)
        {
            myAnimationController = GetComponent<AnimationController>();
        }
    }
}
