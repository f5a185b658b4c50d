/*
 * Shows exactly one UI panel at a time, switching it in response to game-state and share-button
 * messages received through Messenger. OnChangeGameState maps each game state to a panel and
 * passes it to SetPanel. SetPanel keeps the single tracked current panel, turning the old one off
 * before turning the new one on. _lastState holds the previous state so that entering Run can tell
 * whether it came straight from Prepare.
 */
using UnityEngine;
using System.Collections;

public class GameUIController : Singleton<GameUIController> 
{
	public GUIPanels Panels;
	GameObject _currPanel;

    PGameController.GameState _lastState;

    void Awake()
    {
        // These are subscribed in Awake, so they are added once per component, unlike the
        // listeners added on every OnEnable.
        Messenger.AddListener<PGameController.GameState>("ChangeState", OnChangeGameState);
       		Messenger.AddListener(GameEvents.OnShareButtonClick, OnShareClick);
			Messenger.AddListener(GameEvents.OnShareCancelButtonClick, OnShareCancelClick);
    }
	void OnShareClick()
	{
		print("OnShareClick");
		SetPanel (Panels.SharePanel);
	}
	void OnShareCancelClick()
	{
		print("OnShareCancelClick");
		SetPanel (Panels.GameOverPanel);
	}
    void OnEnable()
    {
        AddListeners();
    }
    void Disable()
    {
        RemoveListeners();
    }
    public void Hide()
    {
        _currPanel.SetActive(false);
        // With the reference cleared, the next SetPanel turns nothing off, and re-showing the same
        // panel is not rejected as already open.
        _currPanel = null;
    }
    void AddListeners()
    {
        Messenger.AddListener("RunPause", onPause);
        Messenger.AddListener<float>("Prepare", OnGamePrepare);
        Messenger.AddListener("Start", onResumeStartRestart);
        Messenger.AddListener("Resume", onResumeStartRestart);
        Messenger.AddListener("Restart", onResumeStartRestart);
        Messenger.AddListener("GameOver", onFinal);
        Messenger.AddListener("Continue", OnGameContinue);
    }
	
	void OnChangeGameState(PGameController.GameState state)
    {
        switch (state)
        {
            case PGameController.GameState.Prepare:
                SetPanel(Panels.GamePreparePanel);
                break;
            case PGameController.GameState.TrainingRun:
                SetPanel(Panels.GameTrainPanel);
                break;
            case PGameController.GameState.Run:
                SetPanel(Panels.GameHUDPanel);
                // The training panel is turned off separately for the case where it is active but
                // is not the tracked current panel.
                Panels.GameTrainPanel.SetActive(false);
                // The HUD is reset only on Prepare to Run; RunPause to Run keeps its values.
                if (_lastState == PGameController.GameState.Prepare)
                {
                    Panels.GameHUDPanel.GetComponent<GameHud>().Reset();
                }
              
                break;
            case PGameController.GameState.RunPause:
                 SetPanel(Panels.GamePausePanel);
                break;
            case PGameController.GameState.Continue:
                    Panels.GameHUDPanel.SendMessage("HidePause", SendMessageOptions.DontRequireReceiver);
                  
                    // The panel switch happens one second of scaled game time later, on a
                    // coroutine.
                    StartCoroutine(WaitAndCall(1,()=> SetPanel(Panels.ContinuePanel)));
                
                break;
            case PGameController.GameState.GameOver:
                    SetPanel(Panels.GameOverPanel);
                break;
            
        }

        
        // This is stored after the switch so the Run case compares against the previous state.
        _lastState = state;

    }

    public void SetState()
    {
      
    }
    public static IEnumerator WaitAndCall(float delay, System.Action callback)
    {
        yield return  new WaitForSeconds(delay);
        callback();
    }
	void OnGameContinue()
	{
	}

    void RemoveListeners()
    {

    }


    void OnGamePrepare(float prepareTime)
    {
    }


    void onFinal()
    {
    }

    void onPause()
    {
    }

    void onResumeStartRestart()
    {
    }
	
	public void SetPanel(GameObject panel)
    {
		// Asking for the panel that is already current logs a warning and returns without
		// deactivating it.
		if (_currPanel == panel)
		{
			Debug.LogWarning("Эта панель уже открыта");
			return;
		}
		
        if (_currPanel != null)
        {
			_currPanel.SetActive(false);
		}
		_currPanel = panel;
		_currPanel.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowExitConfirm()
	{
		SetPanel(Panels.ExitConfirmPanel);
	}
	

	
	public void CancelExitConfirm()
	{
		SetPanel(Panels.GamePausePanel);
	}
}
