/*
 * Pauses and resumes all Animators found under a GameObject at construction by setting their speed
 * to 0 or 1, so Play continues from where Stop froze them.
 */
using UnityEngine;

public class AnimationObject
{
    private Animator[] animators;

    public AnimationObject(GameObject go)
    {
        animators = go.GetComponentsInChildren<Animator>();
    }

    public void Play()
    {
        foreach (Animator animator in animators)
        {
            animator.speed = 1;
        }
    }

    public void Stop()
    {
        foreach (Animator animator in animators)
        {
            animator.speed = 0;
        }
    }
}
