/*
 * Ads prompt controller that is found in the scene, or created from a resource prefab when needed,
 * and raises the static OnDismiss event when its container hides.
 */
using UnityEngine;
using System.Collections;

public class UIAdsController : MonoBehaviour 
{
	public GUIElement container;

	private bool ignoreDismissEvent = false;

	public static event TiredOfAdsDismissDelegate OnDismiss;


	/// <summary>
	/// Each access searches the scene, and if no controller exists a new one is created from the
	/// UIAdsControllerPrefab resource.
	/// </summary>
	public static UIAdsController Instance
	{
		get
		{
			UIAdsController controller = Object.FindObjectOfType<UIAdsController>();
			
			if(controller==null)
			{
				GameObject go = (GameObject)Object.Instantiate(Resources.Load("UIAdsControllerPrefab"));
				go.name="UIAdsController";
				controller = go.GetComponent<UIAdsController>();
			}
			
			return controller;
		}	
	}
	
	public static void Show()
	{
		Instance.container.Show();
	}

	public void Hide()
	{
		container.Hide();

		if(OnDismiss != null && !ignoreDismissEvent)
			OnDismiss();
	}
	
	/// <summary>
	/// Unsubscribes itself after firing, so OnDismiss is raised once per shop visit.
	/// </summary>
	private void OnShopDismissed()
	{
		if(OnDismiss != null)
		{
			OnDismiss();
		}

		UICurtainController.OnCurtainDismissed -= OnShopDismissed;
	}
	
	/// <summary>
	/// Suppresses the dismiss event while hiding, waits for the container's position tween to
	/// finish, then opens the shop; OnDismiss fires only when that curtain is dismissed.
	/// </summary>
	IEnumerator HideAndShowShopAsync()
	{
		ignoreDismissEvent = true;
		Hide();
		ignoreDismissEvent = false;

		yield return new WaitForSeconds(container.GetComponent<TweenPosition>().duration);
		UICurtainController.OnCurtainDismissed += OnShopDismissed;
		UICurtainController.Instance.ShowShop();
	}
	
	public void HideAndShowShop()
	{
		StartCoroutine(HideAndShowShopAsync());
	}	
}
