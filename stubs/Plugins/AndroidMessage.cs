// Stand-in for the Android native message box: prints the message and keeps the last one's text.
using UnityEngine;

public class AndroidMessage
{
    public static string LastMessage;

    public static void Create(string title, string message)
    {
        LastMessage = message;
        Debug.Log("Message: " + title + " " + message);
    }
}
