/*
 * Mission record: text, action type with two values, award and completion flag; all strings except
 * the boolean flag.
 */
using UnityEngine;

public class MissionData
{
    public string ID;
    public string Name;
    public string DescriptionRU;
    public string DescriptionEN;

    public string ActionType;
    public string ActionValue1;
    public string ActionValue2;

    public string AwardType;
    public string AwardValue;

    public bool IsComplete;
}
