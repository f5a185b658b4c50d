/*
 * Finds the scene's PlayerController once in Awake. OnGUI then draws one button per PlayerState
 * name, and draws nothing if no controller was found.
 */
using UnityEngine;

public class PlayerTest : MonoBehaviour
{
    private PlayerController _playerController;

    private void Awake()
    {
        _playerController = FindObjectOfType<PlayerController>();
        if (_playerController == null)
        {
            Debug.LogError("PlayerController not forund in this scene");
        }
    }

    private void Update()
    {

    }

    private void OnGUI()
    {
        if(_playerController == null)
            return;

        // GetNames returns the names in declaration order, so the buttons appear in that order.
        string[] names = System.Enum.GetNames(typeof(PlayerController.PlayerState));
        System.Array values = System.Enum.GetValues(typeof(PlayerController.PlayerState));

        for(int i = 0; i < names.Length; i++)
        {
            if(GUILayout.Button(names[i]))
            {
            }
        }
    }
}
