/*
 * Reads a long time value by calling a static method of an Android Java class; Initialize must run
 * before GetTime.
 */
using UnityEngine;

public class TimePlugin
{
    AndroidJavaClass plugin;
    public TimePlugin()
    {

    }

    public void Initialize()
    {
        plugin = new AndroidJavaClass("com.example.unityplugintime.PluginClass");
    }

    public long GetTime()
    {
        return plugin.CallStatic<long>("GetTimeRebut");
    }

}
