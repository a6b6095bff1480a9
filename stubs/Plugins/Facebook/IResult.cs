// Stand-in for the Facebook SDK for Unity's IResult (Facebook.Unity). See README.
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }

        string RawResult { get; }
    }
}
