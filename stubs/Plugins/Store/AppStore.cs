// Stand-in for the app store behind the game's in-app purchases (global class AppStore). See README.
using System;

/// <summary>
/// A purchase is answered on the next frame. There is no store account here, so the answer is
/// "not paid" (false); only a test may change that, by calling AnswerPaidForTests.
/// </summary>
public static class AppStore
{
    private static bool s_answerPaid;

    public static void Purchase(string productId, Action<bool> onResult)
    {
        bool paid = s_answerPaid;
        PluginRunner.OnNextUpdate(() => onResult(paid));
    }

    /// <summary>For tests only: makes the following purchases answer paid (true) or unpaid (false).</summary>
    public static void AnswerPaidForTests(bool paid)
    {
        s_answerPaid = paid;
    }
}
