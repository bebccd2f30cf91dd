/*
 * HTTP verbs a Graph API request can use: get, post and delete.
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
