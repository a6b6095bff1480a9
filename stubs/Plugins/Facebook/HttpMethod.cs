// Stand-in for the Facebook SDK for Unity's HttpMethod (Facebook.Unity). See README.
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}
