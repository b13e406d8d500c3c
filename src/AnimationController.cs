/*
 * Wraps the Animator on the same GameObject so callers switch states by name without restarting a
 * state that is still running. PlayOneTime also starts a coroutine that waits for the one-shot
 * state to finish its first pass and then switches to the fixed NullState. The immediate calls and
 * that coroutine share currentState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    private string nullState = "NullState";
    private string currentState;
    [HideInInspector] public Animator _animator;

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }


    void Update()
    {
    }

    public void PlayAnimation(string newState)
    {
        // The call is skipped only when the same state is asked for and its normalized time on
        // layer 0 is still below 1. A finished state is played again from its start.
        if (currentState == newState && isAnimationPlaying(_animator, newState))
        {
            return;
        }
        _animator.Play(newState);
        currentState = newState;
    }

    private IEnumerator ChangeAnimationToNull()
    {
        do
        {
            // Yields before the first check, so the Animator gets a frame to enter the requested
            // state before IsName is tested.
            yield return null;
        } while (isAnimationPlaying(_animator, currentState));

        _animator.Play(nullState);
        currentState = nullState;
    }

    public void PlayOneTime(string newState)
    {
        if(currentState == newState && isAnimationPlaying(_animator, newState)) 
            { 
            return; 
        }
        _animator.Play(newState);
        currentState = newState;
        StartCoroutine(ChangeAnimationToNull());
    }

    public bool isAnimationPlaying(Animator animator, string stateName)
    {
            
            // Only layer 0 is checked. normalizedTime counts loops, so a looping clip at 1.3 is on
            // its second pass and already reports false here.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
            {
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
                {
                    return true;
                }
            }

        
        return false;
    }
}
