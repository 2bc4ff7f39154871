using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The back key runs the last action added; the action removes itself, as UIFollowUs.Close does.
/// </summary>
public class BackButton : MonoBehaviour
{
    static readonly List<Action> actions = new List<Action>();

    public static void AddAction(Action action)
    {
        actions.Add(action);
    }

    public static void RemoveLastAction()
    {
        if (actions.Count > 0)
        {
            actions.RemoveAt(actions.Count - 1);
        }
    }

    void Awake()
    {
        // A new scene starts with no actions.
        actions.Clear();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && actions.Count > 0)
        {
            actions[actions.Count - 1]();
        }
    }
}
