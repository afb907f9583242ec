// Stand-in for DOTween's DOTweenAnimation component: it tracks the direction and progress of its
// tween over game time; nothing moves on screen.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 0.5f;
        public bool hasOnComplete;
        public bool isBackwards;
        public bool isPlaying;
        public float progress;

        public void DORestart(bool fromHere = false)
        {
            progress = 0f;
            isBackwards = false;
            isPlaying = true;
        }

        public void DOPlayForward()
        {
            isBackwards = false;
            isPlaying = true;
        }

        public void DOPlayBackwards()
        {
            isBackwards = true;
            isPlaying = true;
        }

        void Update()
        {
            if (!isPlaying) return;
            progress = Mathf.Clamp(progress + (isBackwards ? -Time.deltaTime : Time.deltaTime) / duration, 0f, 1f);
            isPlaying = isBackwards ? progress > 0f : progress < 1f;
        }
    }
}
