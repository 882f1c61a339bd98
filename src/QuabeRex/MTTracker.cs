using System;
using UnityEngine;

namespace QuabeRex
{
    /// <summary>
    /// Sends the game's events to the analytics server, tagged with an id made once per run.
    /// </summary>
    public class MTTracker : MonoBehaviour
    {
        private static readonly string _trackId = Guid.NewGuid().ToString("N");

        public string TrackId
        {
            get { return _trackId; }
        }

        protected void Track(string eventName, int level, string[] values)
        {
            Analytics.Send(TrackId, eventName, level, values);
        }
    }
}
