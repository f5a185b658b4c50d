/*
 * Base for main-menu pages: while enabled, each page borrows a pooled popup background and places
 * it under the page at its origin. Settings gets the second kind of background and every other
 * page the first kind. The background is hidden and released on disable.
 */
using UnityEngine;

public class MainPageBase : MonoBehaviour 
{
	public PageType PageType;
	
	private GameObject _popupBg;
	
	public virtual void Init ()
	{
	}
	
	protected virtual void OnEnable ()
	{
		if(PopupPool.Instance != null)
		{
			switch(PageType)
			{
			case PageType.Settings:
				_popupBg = PopupPool.Instance.GetPooledPopupBgType2();
				break;
			default:
				_popupBg = PopupPool.Instance.GetPooledPopupBgType1();
				break;
			}
			
			_popupBg.transform.parent = transform;
			_popupBg.transform.localScale = Vector3.one;
			_popupBg.transform.localPosition = Vector3.zero;
			_popupBg.SetActive(true);
		}
	}
	
	protected virtual void OnDisable ()
	{
		if(_popupBg != null)
		{
			_popupBg.SetActive(false);
			_popupBg = null;
		}
	}
}
