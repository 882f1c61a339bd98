/*
 * HTTP verbs with implicit values: GET 0, POST 1, DELETE 2.
 */
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }
}
