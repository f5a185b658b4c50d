/*
 * Draws the in-run display each frame (zero-padded distance, collected crystals and multiplier)
 * and stacks an icon for each active amulet. Amulet messages add an icon at the top of the stack
 * or remove one. UpdateAmulets eases every icon toward its slot and the background toward a height
 * that fits the count. Icons come from the fixed AmuletItems pool, where an inactive item counts
 * as free.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameHud : MonoBehaviour
{
    public UILabel DistanceLabel;
    public UILabel CrystalsCount;
    public UILabel MultiplierLabel;
    float _prepareTime;
    public GameObject PauseButton;

    public Transform AmuletBg;

    public AmuletItem[] AmuletItems;

    /// <summary>
    /// Filled by nothing.
    /// </summary>
    readonly Dictionary<AmuletType, GameObject> _amuletIcons = new Dictionary<AmuletType, GameObject>();
    AmuletType[] _amuletTypes = new AmuletType[] { AmuletType.Keeper, AmuletType.Invincibility, AmuletType.Score2X, AmuletType.Magnet };

    /// <summary>
    /// Kept parallel with _activeAmuletGameObjects: index i in both lists refers to the same
    /// amulet, newest at index 0.
    /// </summary>
    List<AmuletType> _activeAmuletTypes = new List<AmuletType>();
    List<GameObject> _activeAmuletGameObjects = new List<GameObject>();

    Dictionary<AmuletType, GameObject> _activeAmulets = new Dictionary<AmuletType, GameObject>();

    /// <summary>
    /// Not a duration: multiplied by Time.deltaTime as the Lerp fraction, so each frame covers
    /// deltaTime×5 of the remaining gap.
    /// </summary>
    const float _amuletAnimTime = 5f;

    void Awake()
    {
        for (int i = 0; i < AmuletItems.Length; i++)
        {
            AmuletItems[i].gameObject.SetActive(false);
        }
    }


    void HidePause()
    {
        PauseButton.SetActive(false);
    }


    // Use this for initialization
    void Start()
    {
        Messenger.AddListener<AmuletType>("GameGotAmulet", OnGameGotAmulet);
        Messenger.AddListener<AmuletType>("AmuletEffectExpired", OnAmuletEffectExpired);
        Messenger.AddListener<float>("Prepare", OnGamePrepare);
    }


    void OnEnable()
    {
        PauseButton.SetActive(true);
    }

    public void Reset()
    {
        for (int i = 0; i < AmuletItems.Length; i++)
        {
            AmuletItems[i].gameObject.SetActive(false);
        }

        _activeAmuletTypes.Clear();
        _activeAmuletGameObjects.Clear();
        Vector3 position = AmuletBg.localPosition;
        // Puts the background straight at 390 without easing; UpdateAmulets then eases it toward
        // 542 while no amulet is active.
        position.y = 390;
        AmuletBg.localPosition = position;
    }

    public void OnPauseClick()
    {
        print("OnPauseClick");
        Singleton<PGameController>.Instance.Pause();
    }


    void OnGameGotAmulet(AmuletType amuletType)
    {
        // A type already shown is ignored, so picking up the same amulet again adds no second
        // icon.
        if (_activeAmuletTypes.IndexOf(amuletType) == -1)
        {
            // add new icon
            AmuletItem amuletItem = GetAmuletItem();
            amuletItem.gameObject.SetActive(true);

            amuletItem.Type = amuletType;

            _activeAmuletTypes.Insert(0, amuletType);
            _activeAmuletGameObjects.Insert(0, amuletItem.gameObject);
            // Index -1 places the new icon one slot above the top (y -73), so it slides down into
            // slot 0 while the older icons each slide down one slot.
            amuletItem.transform.localPosition = GetAmuletPosition(-1);
        }
    }


    void OnAmuletEffectExpired(AmuletType amuletType)
    {
        int index = _activeAmuletTypes.IndexOf(amuletType);
        if (index != -1)
        {
            _activeAmuletTypes.RemoveAt(index);

            _activeAmuletGameObjects[index].SetActive(false);
            _activeAmuletGameObjects.RemoveAt(index);
        }
    }


    AmuletItem GetAmuletItem()
    {
        for (int i = 0; i < AmuletItems.Length; i++)
        {
            // An item counts as free when it is inactive; returns null when all items are in use.
            if (!AmuletItems[i].gameObject.activeInHierarchy)
            {
                return AmuletItems[i];
            }
        }

        return null;
    }

    Vector3 GetAmuletPosition(int index)
    {
        // Slot i sits at y = -180 - 107i: slot 0 at -180, slot 1 at -287.
        return new Vector3(94f, -180 - (107 * index), 0f);
    }


    void UpdateAmulets()
    {
        for (int i = 0; i < _activeAmuletGameObjects.Count; i++)
        {
            GameObject go = _activeAmuletGameObjects[i];
            go.transform.localPosition = Vector3.Lerp(go.transform.localPosition, GetAmuletPosition(i), Time.deltaTime * _amuletAnimTime);
        }

        int y = 542;
        if (_activeAmuletGameObjects.Count > 0)
        {
            // For example, two icons give 390 - 200 = 190; with none the background eases up to
            // 542.
            y = 390- _activeAmuletGameObjects.Count * 100;
        }

        Vector3 amuletBgPos = AmuletBg.localPosition;
        amuletBgPos.y = Mathf.Lerp(amuletBgPos.y, y, Time.deltaTime * _amuletAnimTime);
        AmuletBg.localPosition = amuletBgPos;
    }


    void OnGamePrepare(float prepareTime)
    {
        print("OnGamePrepare");
        _prepareTime = prepareTime;
        // After a one-second delay, calls ShowPrepareTime every second; starting from 3 it counts
        // 2, 1, 0 and cancels on the third call.
        InvokeRepeating("ShowPrepareTime", 1, 1);
    }


    void ShowPrepareTime()
    {
        _prepareTime--;
        if (_prepareTime < 1)
        {
            CancelInvoke("ShowPrepareTime");
        }
    }

    void Update()
    {
        int distance = Mathf.FloorToInt(CurrentGame.Distance);
        // Eleven-digit zero-padding: a distance of 1234 shows as 00000001234.
        DistanceLabel.text = string.Format("{0:00000000000}", distance);
        CrystalsCount.text = string.Format("{0:0000000}", CurrentGame.CrystalsCollected);
        MultiplierLabel.text = "x " + Mathf.FloorToInt(CurrentUser.Multiplier);
        UpdateAmulets();
    }

    /// <summary>
    /// Chooses a word form by the last digits of num: a final 1 other than 11 gives nominative; a
    /// final 0 or 5–9, or an ending of 11–14, gives genitive; the rest (2–4 outside 12–14) give
    /// accusative. For example, 21 gives nominative, 12 gives genitive and 23 gives accusative.
    /// </summary>
    public static string Generate(int num, string nominative, string accusative, string genitive)
    {
        string result;

        int last_one = int.Parse(num.ToString().Substring(num.ToString().Length - 1, 1));
        int last_two = num % 100;
        if (last_one == 1 && last_two != 11)
        {
            result = nominative;
        }
        else if ((last_one > 4 && last_one < 10) || (last_two > 10 && last_two < 15) || last_one == 0)
        {
            result = genitive;
        }
        else
        {
            result = accusative;
        }

        return result;
    }
}
