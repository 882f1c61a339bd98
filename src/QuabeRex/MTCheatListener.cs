/*
 * Listener told when authorization changes, receiving the new authorized flag.
 */
namespace QuabeRex
{
    public interface MTCheatListener
    {
        void OnAuthorChanged(bool authorized);
    }
}
