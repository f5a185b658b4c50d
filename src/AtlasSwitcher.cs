/*
 * Copies the device language into AppSettings.Language on Awake and points the shared reference
 * atlas at the Russian or English atlas. Any other language gets English.
 */
using UnityEngine;

public class AtlasSwitcher : MonoBehaviour
{
    public UIAtlas ReferenceAtlas;
    public UIAtlas AtlasRU;
    public UIAtlas AtlasEN;

    void Awake ()
    {
	AppSettings.Language = Application.systemLanguage;

	ReferenceAtlas.replacement = AppSettings.Language == SystemLanguage.Russian ? AtlasRU : AtlasEN;
    }

    void Update ()
    {

    }
}
