/*
 * Confirms leaving a run: Yes broadcasts the menu navigation event, and No asks the game UI
 * controller to close the confirmation.
 */
using UnityEngine;

public class ExitConfirmPanel : MonoBehaviour
{

    public GameObject YesButton;
    public GameObject NoButton;

    void Start()
    {
        UIEventListener.Get(YesButton).onClick += OnYesClick;
        UIEventListener.Get(NoButton).onClick += OnNoClick;
    }


    void OnYesClick(GameObject go)
    {
        Messenger.Broadcast(NavigationEvent.Menu);
    }


    void OnNoClick(GameObject go)
    {
        Singleton<GameUIController>.Instance.CancelExitConfirm();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
