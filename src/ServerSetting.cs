using System;

public static class ServerSetting
{
    // The content server; the environment variable CONTENT_SERVER points it elsewhere.
    public static string Address = Environment.GetEnvironmentVariable("CONTENT_SERVER") ?? "http://203.0.113.10:8060";
}
