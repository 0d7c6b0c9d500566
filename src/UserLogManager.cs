using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the errors reported to the user, with where they were raised.
/// </summary>
public class UserLogManager : MonoBehaviour
{
    public static UserLogManager Instance;
    public List<string> logs = new List<string>();

    void Awake()
    {
        Instance = this;
    }

    public void AddLog(string message, string method, string file, int line)
    {
        logs.Add(file + ":" + line + " " + method + " " + message);
    }
}
