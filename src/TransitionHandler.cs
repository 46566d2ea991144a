/*
 * Fades a full-screen black image by driving its alpha with the cosine of elapsed time, and raises
 * OnDone once when the run finishes. Callers set Inverse and TwoWay before calling
 * BeginTransition.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TransitionHandler : MonoBehaviour
{
    public Image Cloak;

    public bool Inverse; 
    public bool TwoWay;

    bool started;

    float transCounter;

    float transCounterDone;

    public event EventHandler<EventArgs> OnDone;

    public void BeginTransition()
    {
        started = true;
        transCounter = 0;
        
        // One-way runs last pi seconds, two-way runs 2pi.
        transCounterDone = Mathf.PI;

        if (TwoWay)
        {
            transCounterDone = Mathf.PI * 2f;
        }
    }

    void Update()
    {
        if (!started)
        {
            return;
        }

        transCounter += Time.deltaTime;

        if (!Inverse)
        {
            // Non-inverse alpha is 1 - max(cos t, 0): it is 0 at t=0 and 1 from pi/2 onward, so
            // the screen ends black.
            Cloak.color = new Color(0f, 0f, 0f, 1f - Mathf.Max(Mathf.Cos(transCounter), 0));
        } 
        else
        {
            Cloak.color = new Color(0f, 0f, 0f, Mathf.Max(Mathf.Cos(transCounter), 0));
        }

        if (transCounter >= transCounterDone)
        {
            // started is cleared before the event is raised, so a handler can call BeginTransition
            // again.
            started = false;
            if (OnDone != null)
                OnDone(this, new EventArgs());
        }
    }
}
