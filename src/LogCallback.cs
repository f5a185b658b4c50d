/*
 * Registers HandleLog as the application log handler while enabled and clears the registration on
 * disable.
 */
using UnityEngine;

public class LogCallback : MonoBehaviour {

    void OnEnable()
    {
        Application.RegisterLogCallback(HandleLog);
    }

    void OnDisable()
    {
        Application.RegisterLogCallback(null);
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
    }
}
