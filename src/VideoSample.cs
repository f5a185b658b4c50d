/*
 * Test screen for handheld full-screen movies: OnGUI draws four 40-pixel buttons, each playing one
 * clip on black with controls hidden, and changes to the pause state are printed to the log.
 */
using UnityEngine;

public class VideoSample : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	private void OnApplicationPause(bool isPaused)
	{
		print("OnApplicationPause " + isPaused);
	}

	private void OnGUI()
	{
		if (GUILayout.Button("Play Intro", GUILayout.Height(40)))
		{
			// The movie path is resolved relative to the StreamingAssets folder.
			Handheld.PlayFullScreenMovie("Android/comics_intro.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		}
		
		if (GUILayout.Button("Play 1", GUILayout.Height(40)))
		{
			Handheld.PlayFullScreenMovie("Android/comics_2.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		}
		
		if (GUILayout.Button("Play 2", GUILayout.Height(40)))
		{
			Handheld.PlayFullScreenMovie("Android/comics_3.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		}
		
		if (GUILayout.Button("Play 3", GUILayout.Height(40)))
		{
			Handheld.PlayFullScreenMovie("Android/comics_4.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		}
	}
}
