// Stand-in for Fabric Answers analytics (Fabric.Answers): no analytics service here, each event goes to Debug.Log.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Answers
{
    public class Answers
    {
        /// <summary>
        /// Logs only; Answers sends events.
        /// </summary>
        public static void LogLevelStart(string levelName, Dictionary<string, object> customAttributes)
        {
            Debug.Log("Answers: level start " + levelName);
        }

        public static void LogCustom(string eventName)
        {
            Debug.Log("Answers: " + eventName);
        }
    }
}
