/*
 * Sets the attached label's text on start to the localized string for Value, so strings must be
 * loaded first.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LocalizableLabel : MonoBehaviour
{ 
    public LangStringNames Value;

    void Start ()
    {
        UILabel lbl = GetComponent<UILabel>();

        if(lbl != null)
        {
            lbl.text = LangStringsManager.GetString(Value);
        }
    }
}
