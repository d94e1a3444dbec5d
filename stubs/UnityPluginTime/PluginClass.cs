// Stand-in for the Android plugin class com.example.unityplugintime.PluginClass, which TimePlugin
// reaches through AndroidJavaClass.
using System;

namespace com.example.unityplugintime
{
    public class PluginClass
    {
        /// <summary>
        /// Milliseconds since the device started; here, since this machine started.
        /// </summary>
        public static long GetTimeRebut()
        {
            return Environment.TickCount64;
        }
    }
}
