/*
 * Base for full-screen pages of which only one exists at a time: enabling a page destroys the
 * current one and records it in PrevPage. The page borrows a pooled popup background under its UI
 * Root, wires that background's back button, and slides its camera in from the left. A back click
 * slides the camera out, then Back destroys the page.
 */
using UnityEngine;

public class PageBase : MonoBehaviour 
{
	public static PageBase PrevPage;
	public static PageBase CurrentPage;
	
	private Transform _uiRoot;
	private GameObject _popupBg;
	private GameObject _backButton;
	private TweenPosition _posTween;
	private GameObject _cameraGo;
	
	protected virtual void Awake ()
	{
	}
	
	protected virtual void OnEnable ()
	{
		if(CurrentPage)
		{
			Destroy(CurrentPage.gameObject);
		}
		
		// Destroy is deferred to the end of the frame, so PrevPage still refers to the old page
		// here.
		PrevPage = CurrentPage;
		CurrentPage = this;
		
		if(_uiRoot == null)
		{
			_uiRoot = transform.FindChild("UI Root");
			
			if(_uiRoot != null)
			{
				_cameraGo = _uiRoot.FindChild("Camera").gameObject;
			}
		}
		
		if(_uiRoot != null)
		{
			if(PopupPool.Instance != null)
			{
				_popupBg = PopupPool.Instance.GetPooledPopupBgType1();
				_popupBg.transform.parent = _uiRoot;
				_popupBg.transform.localScale = Vector3.one;
				_popupBg.transform.localPosition = Vector3.zero;
				_popupBg.SetActive(true);
				_backButton = _popupBg.transform.FindChild("Back Button").gameObject;
				UIEventListener.Get(_backButton).onClick += OnBackClick;
			}
		}
		else
		{
			Debug.LogError(name + ": UI Root не найден.");
		}
		
		Messenger.Broadcast("PageLoaded");
		
		if(_cameraGo != null)
		{
			_posTween = TweenPosition.Begin(_cameraGo, 0.5f, Vector3.zero);
			_posTween.from = new Vector3(-Screen.width, 0, 0);
			_posTween.method = UITweener.Method.EaseInOut;
		}
	}
	
	protected virtual void OnDisable ()
	{
		if(_popupBg != null)
		{
			_popupBg.SetActive(false);
			// Unparents the pooled background so that it isn't destroyed along with this page.
			_popupBg.transform.parent = null;
			_popupBg = null;
		}
		
		if(_backButton != null)
		{
			UIEventListener.Get(_backButton).onClick -= OnBackClick;
			_backButton = null;
		}
	}
	
	private void OnBackClick (GameObject go)
	{
		Messenger.Broadcast(NavigationEvent.Back);
		
		if(_cameraGo != null)
		{
			_posTween = TweenPosition.Begin(_cameraGo, 0.5f, new Vector3(-Screen.width, 0, 0));
			_posTween.method = UITweener.Method.EaseInOut;
			// The one-shot delegate runs Back when the slide-out finishes.
			EventDelegate.Add(_posTween.onFinished, Back, true);
		}
		else
		{
			Back();
		}
	}
	
	public void Back()
	{
		EventDelegate.Remove(_posTween.onFinished, Back);
		Destroy(gameObject);
	}
	
	public void MainMenu()
	{
		Messenger.Broadcast(NavigationEvent.Menu);
	}
	
	public void AddGesture()
	{
		// Spawns the Gesture prefab from Resources if it is present.
		UnityEngine.Object obj = Resources.Load("Gesture");
		
		if(obj != null)
		{
			Instantiate(obj);
		}
	}
}
