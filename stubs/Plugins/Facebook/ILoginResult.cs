// Stand-in for the Facebook SDK for Unity's ILoginResult (Facebook.Unity). See README.
namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
    }
}
