/*
 * Action tags; Invalid (-1) is the only member.
 */
namespace QuabeRex.Actions
{
    public enum MTActionTag
    {
        Invalid = -1,
    }
}
