/*
 * Tracks which artefact types the player has collected and hands out a sprite for an uncollected
 * one at most once per 1000 distance units. It starts from the persisted collected list, updates
 * and persists that list when GameGotArtefact is broadcast, and resets its distance band on game
 * over. The available list is every enum value not yet collected.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ArtefactsManager : Singleton<ArtefactsManager>
{
    public static int NextTargetDistance = 1000;

    List<string> _collectedArtefacts;
    List<string> _availableArtefacts;

    public Material ArtefactSpriteMaterial;
    public Sprite[] ArtefactSprites;

    ArtefactType[] _artefactTypes;

    int _lastCurrIndex;

    ArtefactType _lastArtefactType = ArtefactType.slingshot;

    void Awake ()
    {
	Messenger.AddListener<ArtefactType> (GameEvents.GameGotArtefact, OnArtefactGot);
	Messenger.AddListener<PGameController.GameState> ("ChangeState", OnGameStateChange);

	// Enum names are the shared key between the stored list, the available list and sprite names.
	_artefactTypes = (ArtefactType[])Enum.GetValues (typeof(ArtefactType));

	_availableArtefacts = new List<string> ();
	_collectedArtefacts = new List<string> (CurrentUser.CollectedArtefacts);

	// Every type not collected yet is available.
	for (int i = 0; i < _artefactTypes.Length; i++) {
	    string artefactType = _artefactTypes [i].ToString ();
	    if (_collectedArtefacts.IndexOf (artefactType) == -1) {
		_availableArtefacts.Add (artefactType);
	    }
	}
    }

    void OnGameStateChange (PGameController.GameState state)
    {
	switch (state) {
	case PGameController.GameState.GameOver:
	    // Starting band 0 again means no artefact is offered in the first 1000 units of the next
	    // run.
	    _lastCurrIndex = 0;
	    break;
	}
    }

    void OnArtefactGot (ArtefactType artefactType)
    {
	print ("OnArtefactGot " + artefactType);
	// The whole collected list is written back to PlayerPrefs on every pickup.
	_availableArtefacts.Remove (artefactType.ToString ());
	_collectedArtefacts.Add (artefactType.ToString ());

	CurrentUser.CollectedArtefacts = _collectedArtefacts.ToArray ();
    }

    // Update is called once per frame
    void Update ()
    {
    }

    public Sprite GetArtefactSprite (ArtefactType artefactType)
    {
	for (int i = 0; i < ArtefactSprites.Length; i++) {

	    if (ArtefactSprites [i].name == artefactType.ToString ()) {
		return ArtefactSprites [i];
	    }
	}

	return null;
    }

    public Sprite GetArtefactSprite ()
    {
	// Returns null unless the run has entered a new 1000-unit band. For example, at Distance 2350
	// the index is 2; it returns null again until the distance reaches 3000.
	int currIndex = Mathf.FloorToInt (CurrentGame.Distance / 1000f);


	if (currIndex == _lastCurrIndex) {
	    return null;
	}

	_lastCurrIndex = currIndex;

	// This stops the draw loop from indexing an empty available list.
	if (_artefactTypes.Length == CurrentUser.CollectedArtefacts.Length) {
	    Debug.LogError ("Закончились артефакты!");
	    return null;
	}

	// The initial last type is slingshot, so the first draw of a session avoids it if there is any
	// other choice.
	ArtefactType currType = _lastArtefactType;

	// Redraws until the pick differs from the previous one, so the same artefact is not offered
	// twice in a row, unless it is the last one left.
	while (currType == _lastArtefactType) {

	    currType = (ArtefactType)Enum.Parse (typeof(ArtefactType), _availableArtefacts [UnityEngine.Random.Range (0, _availableArtefacts.Count)]);
	    if (_availableArtefacts.Count == 1) break;
	}
	print ("currType " + currType);

	_lastArtefactType = currType;

	// This is null if no sprite in ArtefactSprites is named after the chosen type.
	for (int i = 0; i < ArtefactSprites.Length; i++) {

	    Sprite item = ArtefactSprites [i];
		
	    if (item.name == currType.ToString ()) {
		return item;
	    }
	}
	return null;
    }
}
