using System.Collections.Generic;
using UnityEngine;

namespace QuabeRex
{
    /// <summary>
    /// Cheat switch: the cheat-authorization server decides whether a user may cheat, and every
    /// listener hears its answer.
    /// </summary>
    public class MTCheat
    {
        private static MTCheat _instance;

        public static MTCheat Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MTCheat();
                }
                return _instance;
            }
        }

        private readonly List<MTCheatListener> _listeners = new List<MTCheatListener>();

        public void AddListener(MTCheatListener listener)
        {
            _listeners.Add(listener);
        }

        /// <summary>
        /// Setting the user asks the server about that user and passes the answer on.
        /// </summary>
        public string UserId
        {
            set
            {
                bool authorized = CheatAuthorization.IsAuthorized(value);
                // Listeners that are components of an unloaded scene are gone.
                _listeners.RemoveAll(l => l is Object && (Object)l == null);
                foreach (MTCheatListener listener in _listeners.ToArray())
                {
                    listener.OnAuthorChanged(authorized);
                }
            }
        }
    }
}
