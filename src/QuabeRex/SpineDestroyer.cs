using Spine;
using UnityEngine;

namespace QuabeRex
{
    /// <summary>
    /// Plays animationName once on its object's skeleton and destroys the object when it ends.
    /// </summary>
    public class SpineDestroyer : MonoBehaviour
    {
        public string animationName;

        private TrackEntry _entry;

        void Start()
        {
            // Read here, not in Awake: the name is set right after AddComponent.
            Spine.AnimationState state = GetComponent<SkeletonAnimation>().state;
            state.Complete += OnComplete;
            _entry = state.SetAnimation(0, animationName, false);
        }

        void OnComplete(TrackEntry entry)
        {
            if (entry == _entry)
            {
                Destroy(gameObject);
            }
        }
    }
}
