/*
 * Plays Unity Animation components for a set time and stops them once that time has passed.
 * AddAnimation starts playback and records the animation with its duration. Update adds each
 * frame's delta to every record's CurDuration, then stops and drops the records that have reached
 * their Duration.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Tools
{
    public class AnimationInfo
    {
        public AnimationInfo(Animation animation,  float duration)
        {
            Animation = animation;
            Duration = duration;
        }

        public Animation Animation { get; private set; }
        public float CurDuration { get; set; }
        public float Duration { get; private set; }
    }

    public class AnimationManager : Singleton<AnimationManager>
    {
        private List<AnimationInfo> _animationInfos;

        private AnimationManager()
        {
            _animationInfos = new List<AnimationInfo>();
        }

        public void AddAnimation(Animation animation, float duration)
        {
            var animationInfo = new AnimationInfo(animation, duration);
            _animationInfos.Add(animationInfo);
            animation.Play();
        }

        // Update is called once per frame
        void Update()
        {
            if (_animationInfos == null)
            {
                Debug.Log("_animationInfos null");
                _animationInfos = new List<AnimationInfo>();
            }
            // Walking backwards lets finished records be removed inside the loop without skipping
            // the one after.
            for (var i = _animationInfos.Count - 1; i >= 0; i--)
            {
                var animationInfo = _animationInfos[i];
                animationInfo.CurDuration += Time.deltaTime;
                // Example: with Duration 1.0 and frames of 0.4 s, the animation stops on the third
                // frame, at 1.2 s.
                if (animationInfo.CurDuration >= animationInfo.Duration)
                {
                    animationInfo.Animation.Stop();
                    _animationInfos.Remove(animationInfo);
                }
            } 
        }
    }
}
