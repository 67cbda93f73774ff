/*
 * Fires method callbacks at chosen normalized times of Mecanim clips. Each Update reads every
 * animator layer's current clips, plus the next state's clips during a transition, and records
 * each clip's weight and its previous and current normalized time in playStates. It then checks
 * every configured MecanimClip against that state and invokes the matching callbacks by
 * reflection. The evaluate flag lets a clip's events be tested only in a frame where its state was
 * just refreshed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

[Serializable]
public class MecanimClip
{
    [Serializable]
    public class Event
    {
        [Serializable]
        public class Callback
        {
            public Component target;
            public string functionName;
        }

        public float weightThreshold;
        public float normalizedTime;
        public bool repeating = true;
        public List<Event.Callback> callbacks = new List<Event.Callback>();
    }

    public AnimationClip clip;
    public List<MecanimClip.Event> events = new List<MecanimClip.Event>();
    
    /// <summary>
    /// Shows a placeholder when no clip is assigned.
    /// </summary>
    public string name { get { return clip == null ? "<< Missing clip >>" : clip.name; } }
}

public class MecanimAnimationEvents : MonoBehaviour
{
    [Serializable]
    public class ClipState
    {
        public float   curWeight;
        public float   curTime;
        public float   prevTime;
        public bool    evaluate;

        /// <summary>
        /// Returns true when the event time was passed between the previous and the current frame,
        /// but only while the clip's weight is at least minWeight.
        /// </summary>
        public bool Triggers(float time, float minWeight, bool repeat)
        {
            if (curWeight < minWeight)
                return false;

            if (repeat)
            {
                // For repeating events only the fraction within a loop counts. The integer part of
                // the normalized time is the loop count.
                time = Math.Wrap(time, 0f, 1f);
                int prevTimeFloor = Mathf.FloorToInt(prevTime);
                int curTimeFloor = Mathf.FloorToInt(curTime);

                // If more than one whole loop passed in one frame, the event time was certainly
                // crossed.
                if (curTimeFloor - prevTimeFloor > 1)
                    return true;

                float prevTimeWrapped = prevTime - prevTimeFloor;
                float curTimeWrapped = curTime - curTimeFloor;

                // The event fires if the time was crossed inside the same loop, or if one loop
                // boundary was passed and both wrapped times lie on the same side of it. For an
                // event at 0.1 with prev 0.8 and cur 1.2, the wrapped times are 0.8 and 0.2, both
                // above 0.1, so it fires. For an event at 0.5, the signs differ and it does not
                // fire.
                return (curTimeWrapped >= time &&
                        prevTimeWrapped < time) ||
                       ((curTimeFloor - prevTimeFloor == 1) &&
                        (Mathf.Sign(time - curTimeWrapped) == Mathf.Sign(time - prevTimeWrapped)));
            }
            else
            {
                // A non-repeating event fires only when the raw time moves from below the event
                // time to at or above it. A new state starts at 0, so an event at exactly 0 cannot
                // fire on its first frame.
                return curTime >= time &&
                       prevTime < time;
            }
        }
    }

    protected const BindingFlags CALLBACK_FLAGS = BindingFlags.Instance |
                                                  BindingFlags.Public |
                                                  BindingFlags.NonPublic;

    public Animator animator;

    /// <summary>
    /// States are never removed, so when a clip plays again, prevTime is the time from the last
    /// frame it was updated.
    /// </summary>
    private Dictionary<AnimationClip, ClipState>    playStates = new Dictionary<AnimationClip, ClipState>();

    public List<MecanimClip> clips = new List<MecanimClip>();

    public IEnumerable<Component> requiredComponents
    {
        get
        {
            yield return animator;
        }
    }

    protected void Update()
    {
        // The whole frame is skipped while the animator is unassigned.
        foreach (Component c in requiredComponents)
        {
            if (c == null)
            {
                return;
            }
        }

        for (int l = 0; l < animator.layerCount; ++l)
        {
            float layerTime = animator.GetCurrentAnimatorStateInfo(l).normalizedTime;
            AnimationInfo[] layerClips = animator.GetCurrentAnimationClipState(l);
            foreach (AnimationInfo c in layerClips)
                this.UpdateClipState(c.clip, layerTime, c.weight);

            // During a transition, the next state's clips are updated too, so their events can
            // fire while blending in.
            if (animator.IsInTransition(l))
            {
                float nextLayerTime = animator.GetNextAnimatorStateInfo(l).normalizedTime;
                AnimationInfo[] nextLayerClips = animator.GetNextAnimationClipState(l);
                foreach (AnimationInfo c in nextLayerClips)
                    this.UpdateClipState(c.clip, nextLayerTime, c.weight);
            }
        }


        foreach (MecanimClip c in clips)
            this.EvaluateClip(c);
    }

    /// <summary>
    /// If a clip appears more than once in a frame, for example on two layers, the later call
    /// overwrites the earlier one, and prevTime becomes the earlier call's time.
    /// </summary>
    private void UpdateClipState(AnimationClip clip, float time, float weight)
    {
        ClipState state = null;
        if (this.playStates.ContainsKey(clip))
            state = this.playStates[clip];
        else
        {
            state = new ClipState();
            this.playStates.Add(clip, state);
        }

        state.curWeight = weight;
        state.prevTime = state.curTime;
        state.curTime = time;

        // Marks the state as fresh for EvaluateClip, which clears the flag after testing. A clip
        // that stopped playing therefore fires no further events.
        state.evaluate = true;

    }

    private void EvaluateClip(MecanimClip mc)
    {
        if (mc.clip == null || !this.playStates.ContainsKey(mc.clip))
            return;
        ClipState state = this.playStates[mc.clip];

        if (!state.evaluate)
            return;

        foreach (MecanimClip.Event e in mc.events)
            if (state.Triggers(e.normalizedTime,
                               e.weightThreshold,
                               e.repeating))
                InvokeEvent(e);

        state.evaluate = false;
    }

    private static void InvokeEvent(MecanimClip.Event evt)
    {
        foreach (var c in evt.callbacks)
            if (c.target != null)
            {
                // The method is looked up by name only, and any instance method, public or not,
                // matches. GetMethod throws AmbiguousMatchException for an overloaded name. Invoke
                // passes no arguments, so the method must take none. A missing target or method is
                // skipped.
                MethodInfo m = c.target.GetType().GetMethod(c.functionName, CALLBACK_FLAGS);
                if (m != null)
                    m.Invoke(c.target, null);
            }
        
    }
}
