// Stands in for the Adjust attribution SDK: the component holding the app token; start only logs and reaches no network.
using System;
using UnityEngine;

namespace com.adjust.sdk
{
    public class Adjust : MonoBehaviour
    {
        public string appToken;

        public static void start(AdjustConfig adjustConfig)
        {
            Debug.Log("Adjust: start " + adjustConfig.environment + " (log " + adjustConfig.logLevel + "), nothing is sent");
        }
    }

    // The environment and log level are the game's own com.adjust.sdk enums, taken as Enum.
    public class AdjustConfig
    {
        public readonly string appToken;
        public readonly Enum environment;
        public Enum logLevel;

        public AdjustConfig(string appToken, Enum environment)
        {
            this.appToken = appToken;
            this.environment = environment;
        }

        public void setLogLevel(Enum logLevel)
        {
            this.logLevel = logLevel;
        }
    }
}
