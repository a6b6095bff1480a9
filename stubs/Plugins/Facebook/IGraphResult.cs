// Stand-in for the Facebook SDK for Unity's IGraphResult (Facebook.Unity). See README.
using UnityEngine;

namespace Facebook.Unity
{
    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }
}
