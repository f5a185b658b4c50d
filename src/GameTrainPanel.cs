using UnityEngine;

/// <summary>
/// Shows one swipe hint per tip trigger. Only the hint in _currGo is visible, and a passed tip
/// hides it.
/// </summary>
public class GameTrainPanel : MonoBehaviour
{

    GameObject _currGo;

    public GameObject SwipeLeft;
    public GameObject SwipeRight;
    public GameObject SwipeUp;
    public GameObject SwipeDown;
    public GameObject Go;

    void Start()
    {
        Messenger.AddListener<TipType>(GameEvents.OnTipTrigger, OnTipEnter);
        Messenger.AddListener(GameEvents.OnTipPassed, OnTipPassed);
    }


    void OnTipPassed()
    {
        if (_currGo != null)
        {
            _currGo.SetActive(false);
            _currGo = null;
        }
    }


    /// <summary>
    /// All hints are hidden each time the panel is shown, so a hint left from an earlier run does
    /// not stay on screen.
    /// </summary>
    void OnEnable()
    {
        SwipeLeft.SetActive(false);
        SwipeRight.SetActive(false);
        SwipeUp.SetActive(false);
        SwipeDown.SetActive(false);
        Go.SetActive(false);
    }


    void OnTipEnter(TipType type)
    {
        // The previous hint is hidden and cleared first, so a tip type with no hint shows nothing,
        // and no hint stays on screen beside the new one.
        CloseTip();
        _currGo = null;

        switch (type)
        {
            case TipType.MoveLeft:
                _currGo = SwipeLeft;
                break;
            case TipType.MoveRight:
                _currGo = SwipeRight;
                break;
            case TipType.Jump:
                _currGo = SwipeUp;
                break;
            case TipType.Crouch:
                _currGo = SwipeDown;
                break;
            case TipType.EnterTrainingOff:
                _currGo = Go;
                break;
        }

        if (_currGo != null)
        {
            _currGo.SetActive(true);
        }
    }


    void CloseTip()
    {
        if (_currGo != null)
        {
            _currGo.SetActive(false);
        }
    }


	// Update is called once per frame
	void Update () {
	
	}
}
