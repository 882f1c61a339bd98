/*
 * OGActionType values with implicit numbers: SEND 0, ASKFOR 1, TURN 2.
 */
namespace Facebook.Unity
{
    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN
    }
}
