/*
 * Each frame, writes the PGameController state and the PlayerController state to two labels. In
 * the "Game" scene, Awake hides both labels and disables the component, so Update never runs
 * there.
 */
using UnityEngine;

/// <summary>
/// Debug info about PlayerController and PGameController states
/// </summary>
public class DebugPanel : MonoBehaviour
{
    public UILabel GameStateLabel;
    public UILabel PlayerStateLabel;

    void Awake()
    {
        if (Application.loadedLevelName == "Game")
        {
            GameStateLabel.gameObject.SetActive(false);
            PlayerStateLabel.gameObject.SetActive(false);
            enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Instance stays null when no PGameController exists in the scene; the game label then
        // keeps its last text.
        if (Singleton<PGameController>.Instance != null)
        {
            GameStateLabel.text = Singleton<PGameController>.Instance.State.ToString();
        }

        string msg = string.Empty;

        if (PlayerController.instance)
        {          
            PlayerStateLabel.text = PlayerController.instance.State.ToString();

            msg += "player_state:\n" + PlayerController.instance.State.ToString();
        }

        PlayerStateLabel.text = msg;
    }
}
