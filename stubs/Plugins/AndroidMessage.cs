// Stand-in for the Android native message box: prints the message and keeps the last one.
using UnityEngine;

public class AndroidMessage
{
    public static string LastTitle;
    public static string LastMessage;

    public static void Create(string title, string message)
    {
        LastTitle = title;
        LastMessage = message;
        Debug.Log("Message: " + title + " " + message);
    }
}
