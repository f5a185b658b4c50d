/*
 * Shows one panel from Panels at a time, and the arrow keys cycle through them with wraparound.
 */
using UnityEngine;

public class GameUITest : MonoBehaviour
{
    public GameObject[] Panels;

    int _currIndex;

    // Use this for initialization
    void Start()
    {
      SetPanel(_currIndex);
    }

    void SetPanel(int index)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            // Activates only the panel at index and deactivates every other one.
            Panels[i].SetActive(i == index);
        }
    }

	// Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            _currIndex++;
            // Moving right from the last panel wraps to the first: with 3 panels, index 2 becomes
            // 0.
            if (_currIndex > Panels.Length-1)
            {
                _currIndex = 0;
            }
            SetPanel(_currIndex);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            _currIndex--;
            if (_currIndex < 0)
            {
                _currIndex = Panels.Length-1;
            }
            SetPanel(_currIndex);
        }
    }
}
