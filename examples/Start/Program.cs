/*
 * Plays Android's part to start the app: creates MainApplication, starts the launcher activity,
 * lets the main looper run and prints the screen; then reads touches from standard input, one per
 * line (tap X, row X, action ROW|ACTION, type FIELD=TEXT, pick FIELD=VALUE, flip FIELD,
 * date FIELD=yyyy-MM-dd, answer X, menu, back), and prints the screen after each.
 */
using System;
using Android.StandIn;
using Xamarin.Forms.Platform.Android;

var system = new AndroidSystem(typeof(CreditCardManager.Droid.MainActivity).Assembly);
system.Launch();
Console.WriteLine(Screen.Current);

string line;
while ((line = Console.ReadLine()) != null)
{
    if (string.IsNullOrWhiteSpace(line))
        continue;
    Console.WriteLine("> " + line);
    try
    {
        Screen.Current.Run(line.Trim());
    }
    catch (Exception e)
    {
        Console.WriteLine("! " + e.Message);
    }
    Console.WriteLine(Screen.Current);
}
