// Stand-in for the Umeng analytics SDK's GA (namespace Umeng, game analytics). See README.
using System.Globalization;

namespace Umeng
{
    /// <summary>Level and payment records, kept in Analytics.Recorded like the other events.</summary>
    public class GA : Analytics
    {
        /// <summary>Where a payment came from. No line of the game names a value.</summary>
        public enum PaySource
        {
        }

        public static void StartLevel(string level)
        {
            Record("StartLevel(" + level + ")");
        }

        public static void FailLevel(string level)
        {
            Record("FailLevel(" + level + ")");
        }

        public static void FinishLevel(string level)
        {
            Record("FinishLevel(" + level + ")");
        }

        public static void Pay(double cash, PaySource source, string item, int amount, double price)
        {
            Record("Pay(" + cash.ToString(CultureInfo.InvariantCulture) + ", " + source + ", " + item + ", "
                + amount.ToString(CultureInfo.InvariantCulture) + ", " + price.ToString(CultureInfo.InvariantCulture) + ")");
        }
    }
}
