/*
 * Test scene that scrolls inspector-assigned platforms along z according to a travelled distance.
 * Awake lays them out end to end, hides the Location_1 parent and shows one object group per
 * platform. In Camera mode, Update turns vertical input into distance. FixedUpdate positions the
 * platforms from that distance, and LateUpdate rotates the recycling lists whenever the distance
 * crosses into a new platform length.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TestPlatform
{
    public Transform PlatformTransform;
    public int GroupIndex;
}

public class TestLogic : MonoBehaviour
{
    [HideInInspector]
    public List<TestPlatform> Platforms;
    [HideInInspector]
    public TestType TestType = TestType.Camera;

    public int PlatformLength = 98;
    public float Speed = 15;
    public float FastSpeed = 30;

    /// <summary>
    /// Platforms cycle between these two lists, and _movingPlatforms holds their recycling order.
    /// </summary>
    private readonly List<TestPlatform> _disabledPlatforms = new List<TestPlatform>();
    private readonly List<TestPlatform> _movingPlatforms = new List<TestPlatform>();

    private bool _isMoving;
    private float _distance;    
    private int _currPlatformIndex;

    private void Awake()
    {
        _currPlatformIndex = 0;

        // Hides the parent of the object tagged Location_1 so it does not appear next to the test
        // platforms.
        GameObject fcLocation = GameObject.FindGameObjectWithTag("Location_1");
        fcLocation.transform.parent.gameObject.SetActive(false);

        for (int i = 0; i < Platforms.Count; i++)
        {
            Transform plT = Platforms[i].PlatformTransform;

            plT.gameObject.SetActive(true);
            plT.parent = transform;
            // Places platforms end to end: platform i starts at z = PlatformLength * i, which
            // gives 0, 98, 196 with the default length.
            plT.transform.localPosition = new Vector3(0, 0, PlatformLength * i);
            _movingPlatforms.Add(Platforms[i]);

            Transform objT = plT.FindChild("objects");

            if (objT == null)
            {
                continue;
            }

            for (int j = 0; j < objT.childCount; j++)
            {
                // Only the child whose index equals GroupIndex stays active; with GroupIndex 1,
                // children 0 and 2 are hidden.
                objT.GetChild(j).gameObject.SetActive(j == Platforms[i].GroupIndex);
            }
        }
    }

    private void Update()
    {
        switch (TestType)
        {
            case TestType.Camera:
                ControlCamera();
                break;
            case TestType.Player:
                break;
        }
    }

    private void LateUpdate()
    {
        // Gives the platform length the distance has reached: at 200 with a length of 98,
        // FloorToInt(2.04) = 2.
        int currPlatformIndex = Mathf.FloorToInt(_distance/ PlatformLength);

        if (currPlatformIndex != _currPlatformIndex)
        {
            _currPlatformIndex = currPlatformIndex;

            // The disabled list is empty before each crossing, so AddNewPlatform moves this head
            // of _movingPlatforms straight back to its tail.
            TestPlatform nextPlatform = _movingPlatforms[0];
            _movingPlatforms.RemoveAt(0);
            _disabledPlatforms.Add(nextPlatform);

            AddNewPlatform();
        }
    }

    TestPlatform GetNextPlatform()
    {
        return _disabledPlatforms[0];
    }

    private void AddNewPlatform()
    {
        TestPlatform nextPlatform = GetNextPlatform();
        _disabledPlatforms.Remove(nextPlatform);
        _movingPlatforms.Add(nextPlatform);
    }

    private void ControlCamera()
    {
        float speed = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)
            ? FastSpeed
            : Speed;

        // The vertical axis runs from -1 to 1, so backward input reduces the distance; holding
        // Shift doubles the rate from the default 15 to 30.
        _distance += speed * Time.deltaTime*Input.GetAxis("Vertical");

        if (_distance < 0)
        {
            _distance = 0;
        }

        if (Input.GetKey(KeyCode.R))
        {
            _distance = 0;
        }
    }

    private void FixedUpdate()
    {
        MovePlatforms();
    }

    void OnGUI()
    {
        GUILayout.TextArea("Не забудь добавить справку!!");
    }

    private void MovePlatforms()
    {        
        for (int i = 0; i < Platforms.Count; i++)
        {
            TestPlatform platform = Platforms[i];

            // Positions follow the order of Platforms, not _movingPlatforms: at distance 200,
            // platform 2 sits at z = -200 + 196 = -4.
            platform.PlatformTransform.localPosition = new Vector3(0, 0, -_distance + PlatformLength * i);
        }
    }
}
