// Stand-in for the maker's cheat-authorization server, which isn't here: every request is refused.
using UnityEngine;

namespace QuabeRex
{
    internal static class CheatAuthorization
    {
        /// <summary>
        /// Whether that user may use the cheats: always no.
        /// </summary>
        public static bool IsAuthorized(string userId)
        {
            Debug.Log("CheatAuthorization: " + userId + " refused");
            return false;
        }
    }
}
