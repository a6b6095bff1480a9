// Stand-in for the Umeng analytics SDK's Analytics (namespace Umeng). See README.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    /// <summary>
    /// Nothing is sent anywhere: each call that would send something to Umeng is recorded, in order,
    /// as a readable line in Recorded (e.g. "Event(UI_Tap_Home)", "Event(Item_Use, 4)",
    /// "Event(id, {key=value, ...}, 3)", "StartLevel(level2)"), so that tests can read what was sent.
    /// </summary>
    public class Analytics
    {
        /// <summary>What was sent, one line per call, oldest first.</summary>
        public static readonly List<string> Recorded = new List<string>();

        private static bool s_logEnabled;

        /// <summary>Starts the analytics session (Umeng sends a launch record).</summary>
        public static void Start()
        {
            Record("Start()");
        }

        /// <summary>When on, each record is also written to the log, as the SDK's own log does.</summary>
        public static void SetLogEnabled(bool value)
        {
            s_logEnabled = value;
        }

        public static void Event(string eventId)
        {
            Record("Event(" + eventId + ")");
        }

        public static void Event(string eventId, string label)
        {
            Record("Event(" + eventId + ", " + label + ")");
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Record("Event(" + eventId + ", " + Format(attributes) + ")");
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            Record("Event(" + eventId + ", " + Format(attributes) + ", " + value.ToString(CultureInfo.InvariantCulture) + ")");
        }

        protected static void Record(string line)
        {
            Recorded.Add(line);
            if (s_logEnabled)
            {
                Debug.Log("Umeng: " + line);
            }
        }

        private static string Format(Dictionary<string, string> attributes)
        {
            return "{" + string.Join(", ", attributes.Select(pair => pair.Key + "=" + pair.Value)) + "}";
        }
    }
}
