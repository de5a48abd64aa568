using System;

/// <summary>
/// Stand-in for the check-in service of the social and ad library: no service is reached, the
/// call only prints "checkin".
/// </summary>
public static class HeyzapLib
{
    public static void checkin()
    {
        Console.WriteLine("checkin");
    }
}
