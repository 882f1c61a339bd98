// Stand-in for the maker's analytics server, which isn't here: each event is written to the log
// as one line and kept in Sent.
using System.Collections.Generic;
using UnityEngine;

namespace QuabeRex
{
    public static class Analytics
    {
        /// <summary>
        /// The lines of the events sent so far, oldest first.
        /// </summary>
        public static readonly List<string> Sent = new List<string>();

        internal static void Send(string trackId, string eventName, int level, string[] values)
        {
            string line = "Track: " + eventName + " " + level + " " + string.Join("|", values);
            Sent.Add(line);
            Debug.Log(line);
        }
    }
}
