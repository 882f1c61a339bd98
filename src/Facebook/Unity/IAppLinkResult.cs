/*
 * App link result: Url, TargetUrl and Ref strings plus Extras, a dictionary of extra values keyed
 * by name.
 */
namespace Facebook.Unity
{
    using System.Collections.Generic;

    public interface IAppLinkResult : IResult
    {
        string Url { get; }

        string TargetUrl { get; }

        string Ref { get; }

        IDictionary<string, object> Extras { get; }
    }
}
