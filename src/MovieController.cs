/*
 * Plays intro or indexed movies from a Russian or English path set picked at Start, then runs a
 * stored callback once. On iOS and Android playback is full screen, and the callback runs when the
 * app resumes. Other platforms skip playback and call back at once.
 */
using UnityEngine;

[System.Serializable]
public class LangMovies
{
	public string IntroPath;
	public string[] MoviesPaths;
}

public class MovieController : Singleton<MovieController>
{
	public LangMovies RuMovies;
	public LangMovies EnMovies;

	private LangMovies _currMovies;

	private System.Action _callback;
	private bool _isPlaying;

	private void Start ()
	{
		_currMovies = AppSettings.Language == SystemLanguage.Russian ? RuMovies : EnMovies;
	}

	private void Play (string moviePath)
	{
		print("play movie: " + moviePath);

		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.Android:
				_isPlaying = true;
				Handheld.PlayFullScreenMovie(moviePath, Color.white, FullScreenMovieControlMode.Hidden);
			break;
			default:
				DoCallback();
			break;
		}
	}

	private void OnApplicationPause(bool isPaused)
	{
		// Resuming while a movie was playing is taken as the end of that movie.
		if (!isPaused && _isPlaying)
		{
			_isPlaying = false;
			DoCallback();
		}
	}

	private void DoCallback ()
	{
		if (_callback != null)
		{
			_callback();
			// Cleared after the call so a callback never runs twice.
			_callback = null;
		}
	}

	public void PlayMovie (int index, System.Action callback)
	{
		// An index past the last path plays nothing.
		if (index < _currMovies.MoviesPaths.Length)
		{
			_callback = callback;
			Play(_currMovies.MoviesPaths[index]);
		}
		else
		{
			DoCallback();
		}
	}

	public void PlayIntro (System.Action callback)
	{
		_callback = callback;
		Play(_currMovies.IntroPath);
	}
}
