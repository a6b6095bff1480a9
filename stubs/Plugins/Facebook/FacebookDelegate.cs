// Stand-in for the Facebook SDK for Unity's FacebookDelegate<T> (Facebook.Unity). See README.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
