// Stand-in for the ad service: showing an ad prints a line and counts it.
using System;

public class MIBEVO_Show
{
    public static readonly MIBEVO_Show Instance = new MIBEVO_Show();
    public int shown;

    public void ShowNow()
    {
        shown++;
        Console.WriteLine("ad shown (" + shown + ")");
    }
}
