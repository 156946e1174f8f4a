// Stand-in for the plug-ins' hidden listener object: what a store or an ad service answers reaches
// the game a frame after the request, as with the real services.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginAnswers : MonoBehaviour
{
    private static PluginAnswers current;
    private readonly List<Action> answers = new List<Action>();

    public static void Post(Action answer)
    {
        if (current == null)
        {
            GameObject go = new GameObject("[Plugin answers]");
            DontDestroyOnLoad(go);
            current = go.AddComponent<PluginAnswers>();
        }
        current.answers.Add(answer);
    }

    private void Update()
    {
        Action[] due = answers.ToArray();
        answers.Clear();
        foreach (Action answer in due)
        {
            answer();
        }
    }
}
