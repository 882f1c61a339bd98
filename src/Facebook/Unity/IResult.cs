/*
 * Shared result shape: Error text, a parsed ResultDictionary, the RawResult string and a Cancelled
 * flag.
 */
namespace Facebook.Unity
{
    using System.Collections.Generic;

    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }
}
