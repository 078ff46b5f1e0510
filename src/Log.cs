using System;

/// <summary>
/// Game log written to the console. Info is dropped when the settings turn logging off.
/// </summary>
public static class Log
{
    public static void Info(object message)
    {
        var settings = MainController.Instance?.Settings;
        if (settings != null && !settings.LogEnabled)
            return;

        Console.WriteLine(message);
    }

    public static void Warning(string message)
    {
        Console.Error.WriteLine("Warning: " + message);
    }

    public static void Error(string message)
    {
        Console.Error.WriteLine("Error: " + message);
    }

    public static void Exception(Exception exception)
    {
        Console.Error.WriteLine("Exception: " + exception);
    }
}
