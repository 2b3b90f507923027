// Stand-in for the platform sign-in/pay SDK (plain): sign-in answers from the PLATFORM_SDK_ACCOUNT setting, pay always answers unpaid, logs are kept.
using System;
using System.Collections.Generic;

namespace PlatformSdk
{
    public static class Sdk
    {
        public static readonly List<string> logs = new List<string>();

        // the SDK is on this device when PLATFORM_SDK_ACCOUNT is given (empty: it refuses the sign-in)
        public static bool Present => Environment.GetEnvironmentVariable("PLATFORM_SDK_ACCOUNT") != null;

        // PLATFORM_SDK_ACCOUNT="username=a&suid=1&signStr=s&timestamp=0&targetServerId=1"; empty = the player cancels
        public static Dictionary<string, string> Authorize()
        {
            string setting = Environment.GetEnvironmentVariable("PLATFORM_SDK_ACCOUNT");
            if (string.IsNullOrEmpty(setting)) return null;
            var values = new Dictionary<string, string>();
            foreach (string pair in setting.Split('&'))
            {
                int i = pair.IndexOf('=');
                if (i > 0) values[pair.Substring(0, i)] = pair.Substring(i + 1);
            }
            return values;
        }

        public static bool Pay(string serverId, int amount) => false;

        public static void Log(string name, string value) => logs.Add(name + " " + value);
    }
}
