/*
 * Callback delegate types: a result callback whose type must implement IResult, a visibility
 * callback taking a bool, and a parameterless init callback.
 */
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void InitDelegate();
}
