/*
 * Plays an animation clip by name through the object's legacy animation property, then logs that
 * name.
 */
using UnityEngine;
using System;

[Serializable]
public class ninja : MonoBehaviour
{
    public virtual void PlayAnimationClip(string anim)
    {
        animation.Play(anim);
        Debug.Log(anim);
    }

    public virtual void Main()
    {
    }

}
