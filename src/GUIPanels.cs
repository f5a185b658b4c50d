/*
 * Serializable group of UI panel references, so a component can hold them as one inspector field.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIPanels
{
	public GameObject ContinuePanel;
	public GameObject GameHUDPanel;
	public GameObject GamePausePanel;
	public GameObject GameOverPanel;
	public GameObject GameTrainPanel;
	public GameObject GamePreparePanel;
	public GameObject SharePanel;
	public GameObject ExitConfirmPanel;	
}
