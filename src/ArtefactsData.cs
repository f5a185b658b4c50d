/*
 * Holds an artefact's identifier, name and description text.
 */
using UnityEngine;

public class ArtefactsData {
	public string ID;
	public string Name;
	public string Description;
}
