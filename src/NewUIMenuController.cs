/*
 * Drives the main menu screens: settings toggles, world and level selection, the in-app purchase
 * shop and the locked-content curtain. The static menuState keeps its value across scene loads, so
 * Start reopens the screen that was left open, and changeState keeps a previous state that
 * backFromLocked returns to. Shop and locked screens read prices from SmartIAP and fall back to a
 * plain buy label when an item has no info. Purchases go to PurchaseManager, and shopResponse
 * shows a message panel. Choosing a level starts a transition animation and stores the scene name
 * that loadLevelToLoad later loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class NewUIMenuController : MonoBehaviour {

	public enum MenuState { NoState = 0, MainMenu, About, Settings, WorldSelect, LevelSelect, Shop, Locked};
	/// <summary>
	/// Static, so it survives scene loads; Start applies it again.
	/// </summary>
	public static MenuState menuState = MenuState.MainMenu;
	/// <summary>
	/// Screen that backFromLocked returns to; kept by changeState.
	/// </summary>
	private MenuState lastState = MenuState.MainMenu;

	private void Awake()
	{
		
	}

	public WorldSelectCanvas worldSelect;

	public CanvasController mainMenu;
	public AboutCanvas about;

	public Canvas settings;

	//World 2 buttons
	private World world1;
	/// <summary>
	/// World 2's lock state decides which of the world 2 buttons showWorldSelect enables.
	/// </summary>
	private World world2;
	public Button w2Button, w2ButtonLocked;
	public Image w2ButtonLockedImage;

	//Locked curtain
	public Text lockShopTitle;
	public Text lockShopDescription;

	public CanvasController levelSelect;
	public AchievementsCanvas achievements;

	//shop
	public CanvasController shop, shopRe;
	public Text shopReTitle, shopReInfo;
		//sale of valuepacks
		public GameObject valuePack1, lockedValuePack1, valuePack2, lockedValuePack2;
	
		public Button removeAds, buyW1, buyW2, buyVP1, buyVP2, restoreBtn;
		public Text removeAdsT, buyW1T, buyW2T, buyVP1T, buyVP2T;
		public Text buyFromLocked, buyVP1TLocked, buyVP2TLocked;
		
		public Button bloodOn, bloodOff, musicOn, musicOff, soundOn, soundOff;
		public ScrollRect levelScrollView;


	//locked
	public CanvasController locked;
	public Text lockedTitle, lockedText;
	/// <summary>
	/// World number that buyFromLockedCurtain buys; set by showLocked.
	/// </summary>
	public int lockedWorldToBuy;
	//moretext
	public Text moreThanks;

	/// <summary>
	/// Letter used in level scene names, "A" for world 1 and "B" for world 2; showLevelSelect keeps
	/// it in step with worldNumber.
	/// </summary>
	public string world = "A";
	public int worldNumber = 1;

	/// <summary>
	/// Scene name picked by selectLevel and loaded by loadLevelToLoad; null until a level has been
	/// picked.
	/// </summary>
	private string levelToLoad;

	public CanvasController sirkel;

	private void Start()
	{
		SoundManager.PlayMenuMusic(false);

		SoundManager.PlaySound(SoundManager.SoundType.MainMenu);

		// Reaching the menu clears the tutorial flag, so LoadMenu comes straight here on later
		// starts.
		PrefsManager.setBoolPrefValue("pref_tutorial_enabled",false);

		achievements.hideCanvas(false);
		world1 = WorldsManager.Instance.GetWorld(1);
		world2 = WorldsManager.Instance.GetWorld(2);

		// Applies the state kept from before the scene load.
		changeState(menuState);
		updateSettings();
		// The starting point is cleared once the menu has started.
		PrefsManager.menuStartingPoint = String.Empty;
	}

	private void updateSettings()
	{
		// Shows the On or Off button of each setting pair from the stored preferences; one button
		// of each pair is active.
		if (PrefsManager.getBoolPrefValue("pref_blood_enabled")){
			bloodOn.gameObject.SetActive(true);
			bloodOff.gameObject.SetActive(false);
		}else{
			bloodOn.gameObject.SetActive(false);
			bloodOff.gameObject.SetActive(true);
		}
		if (PrefsManager.getBoolPrefValue("pref_music_enabled")){
			musicOn.gameObject.SetActive(true);
			musicOff.gameObject.SetActive(false);
		}else{
			musicOn.gameObject.SetActive(false);
			musicOff.gameObject.SetActive(true);
		}
		if (PrefsManager.getBoolPrefValue("pref_sound_enabled")){
			soundOn.gameObject.SetActive(true);
			soundOff.gameObject.SetActive(false);
		}else{
			soundOn.gameObject.SetActive(false);
			soundOff.gameObject.SetActive(true);
		}
	}


	private void changeState(MenuState newState)
	{
		// Keeps the outgoing state as lastState, except when entering the shop from anywhere but
		// the main menu. Example: LevelSelect to Locked sets lastState to LevelSelect, Locked to
		// Shop keeps it, and backFromLocked then returns to LevelSelect.
		if(newState != MenuState.Shop || menuState == MenuState.MainMenu)
			lastState = menuState;
	menuState = newState;
	}
	
	void Update () {
	}


	
	public void showSettings()
	{
		SoundManager.PlaySound(SoundManager.SoundType.Open);
		changeState(MenuState.Settings);
	}
	
	public void showAchievements(int l)
	{
		// Opens the achievements panel for level l of the current world, or the locked curtain if
		// that level is locked; the sound plays in both cases.
		Level lev = WorldsManager.Instance.GetLevelInWorld(worldNumber,l);
		SoundManager.PlaySound(SoundManager.SoundType.Open);
		if(lev.locked)
			showLocked(l);
		else{
			achievements.levelNumber = l;
			achievements.worldNumber = this.worldNumber;
			achievements.showCanvas(true);
		}
	}
	
	public void backFromAchievements()
	{
		this.achievements.enabled = false;
	}
	
	
	private bool canSellValuePack1()
	{
		// Value pack 1 is offered only while level 8 of world 1 is locked, world 1's pack isn't
		// bought and ads haven't been removed.
		Level lvl = WorldsManager.Instance.GetLevelInWorld(1, 8);
		if(lvl.locked && !PurchaseManager.HasPurchasedWorldLevelPack(1) && !PurchaseManager.HasRemovedAds())
			return true;
		return false;
	}
	private bool canSellValuePack2()
	{
		// Same rule as pack 1, checked against world 2.
		Level lvl = WorldsManager.Instance.GetLevelInWorld(2, 8);
		if(lvl.locked && !PurchaseManager.HasPurchasedWorldLevelPack(2) && !PurchaseManager.HasRemovedAds())
			return true;
		return false;
	}

	

	public void showShop()
	{
		// Tags purchases made from here as coming from the shop; showLocked sets its own tags.
		PurchaseManager.shop = "shop";
		SoundManager.PlaySound(SoundManager.SoundType.Open);
		// Price info may be null, for example before the store answers; every label below then
		// keeps the plain Buy1 text.
		SmartIAPItem removeAdsInfo = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_REMOVEADS);
		SmartIAPItem valuepack1 = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_VALUEPACK1);
		SmartIAPItem valuepack2 = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_VALUEPACK2);
		SmartIAPItem world1level8 = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_WORLDPACK_PREFIX+1+PurchaseManager.SKU_WORLDPACK_SUFFIX);
		SmartIAPItem world2level8 = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_WORLDPACK_PREFIX+2+PurchaseManager.SKU_WORLDPACK_SUFFIX);
		
		changeState(MenuState.Shop);

		// World 1 counts as owned once level 8 is unlocked, whether by play or by purchase.
		Level lvl18 = WorldsManager.Instance.GetLevelInWorld(1, 8);

		if(lvl18.locked && !PurchaseManager.HasPurchasedWorldLevelPack(1)){
			buyW1.interactable = true;
			buyW1T.text = LocalizationManager.GetString("Buy1");

			if(world1level8 != null)
				buyW1T.text = LocalizationManager.GetString("Buy")+" "+ world1level8.price + " "+ world1level8.currency;

		}else{
			buyW1.interactable = false;
			buyW1T.text = LocalizationManager.GetString("Unlocked");
		}

		Level lvl28 = WorldsManager.Instance.GetLevelInWorld(2, 8);
		
		if(lvl28.locked && !PurchaseManager.HasPurchasedWorldLevelPack(2)){
			buyW2.interactable = true;
			buyW2T.text = LocalizationManager.GetString("Buy1");
			
			if(world2level8 != null)
				buyW2T.text = LocalizationManager.GetString("Buy")+" "+ world2level8.price + " "+ world2level8.currency;
			
		}else{
			buyW2.interactable = false;
			buyW2T.text = LocalizationManager.GetString("Unlocked");
		}


		// Ad removal shows Bought once owned, otherwise a price label.
		if(PurchaseManager.HasRemovedAds()){
			removeAds.interactable = false;
			removeAdsT.text = LocalizationManager.GetString("Bought");
		}else{
			removeAds.interactable = true;
			removeAdsT.text = LocalizationManager.GetString("Buy1");
			
			if(removeAdsInfo != null)
				removeAdsT.text = LocalizationManager.GetString("Buy")+" "+ removeAdsInfo.price + " "+ removeAdsInfo.currency;

		}

		// Restore is offered only while something is still for sale; with both worlds and ad
		// removal owned it is disabled.
		if(!buyW1.interactable && !buyW2.interactable && !removeAds.interactable)
			restoreBtn.interactable = false;
		else
			restoreBtn.interactable = true;

		// At most one value pack is shown, pack 1 first; both are hidden first so one shown on an
		// earlier visit doesn't stay visible.
		valuePack1.SetActive(false);
		valuePack2.SetActive(false);
		//load valuepacks if they are sold:
		if(canSellValuePack1()){
			valuePack1.SetActive(true);
			buyVP1T.text = LocalizationManager.GetString("Buy1");

			if(valuepack1 != null)
				buyVP1T.text = LocalizationManager.GetString("Buy")+" "+ valuepack1.price + " "+ valuepack1.currency;

		}else if(canSellValuePack2()){
			valuePack2.SetActive(true);
			buyVP2T.text = LocalizationManager.GetString("Buy1");
			
			if(valuepack2 != null)
				buyVP2T.text = LocalizationManager.GetString("Buy")+" "+ valuepack2.price + " "+ valuepack2.currency;
			
		}
		
		//else no valuepacks, do nothing

		shop.showCanvas(true);
	}

	public void buyValuePack1()
	{
		// Each buy handler plays a click sound and hands the purchase to PurchaseManager; no
		// result is handled here.
		SoundManager.PlaySound(SoundManager.SoundType.Jump);

		Debug.Log("Trying to buy value pack 1 ...");
		PurchaseManager.PurchaseValuePack1();
	}
	public void buyValuePack2()
	{
		SoundManager.PlaySound(SoundManager.SoundType.Jump);

		Debug.Log("Trying to buy value pack 2 ...");
		PurchaseManager.PurchaseValuePack2();
	}
	
	
	public void buyWorld(int w)
	{
		SoundManager.PlaySound(SoundManager.SoundType.Jump);

		Debug.Log("Trying to buy World "+w+" ...");
		PurchaseManager.PurchaseWorldLevelPack(w);
	}

	public void buyFromLockedCurtain()
	{
		SoundManager.PlaySound(SoundManager.SoundType.Jump);

		Debug.Log("Trying to buy world "+lockedWorldToBuy+" from the Locked curtain...");
		// Buys the world picked by the last showLocked call.
		PurchaseManager.PurchaseWorldLevelPack(lockedWorldToBuy);
	}

	public void buyAwayAds()
	{
		SoundManager.PlaySound(SoundManager.SoundType.Jump);

		Debug.Log("Trying to buy away ads ...");
		PurchaseManager.PurchaseRemoveAds();
	}

	
	public void restorePurchases()
	{	
		Debug.Log ("Trying to restore purchases ...");
		SoundManager.PlaySound(SoundManager.SoundType.Jump);
		PurchaseManager.RestorePurchases();
	}
	
	
	public void shopResponse(String title, String info)
	{
		// Shows a message panel with the given title and text.
		shopReTitle.text = title;
		shopReInfo.text = info;
		shopRe.showCanvas(true);
	}
	

	public void backFromLocked()
	{
		// Returns to the state kept by changeState.
		changeState(lastState);
	}

	public void showMainMenu()
	{
		SoundManager.PlaySound(SoundManager.SoundType.MainMenu);
		changeState(MenuState.MainMenu);
	}

	public void openSound()
	{
		SoundManager.PlaySound(SoundManager.SoundType.Open);
	}
	public void closeSound()
	{
		SoundManager.PlaySound(SoundManager.SoundType.Close);
	}
	public void toAppStore()
	{
		// Only plays a click sound.
		SoundManager.PlaySound(SoundManager.SoundType.Jump);
	}
	public void toURL(string url)
	{
		SoundManager.PlaySound(SoundManager.SoundType.Jump);
		// Opens the given address with the platform's browser handler after the click sound.
		Application.OpenURL(url);
	}
	public void rateTheGame()
	{
		SoundManager.PlaySound(SoundManager.SoundType.Jump);
	}


	public void showWorldSelect()
	{
		changeState(MenuState.WorldSelect);

		// Swaps the world 2 button for its locked version while world 2 is locked.
		if(world2.IsLocked()){
			w2Button.enabled = false;
			w2ButtonLocked.enabled = true;
			w2ButtonLockedImage.enabled = true;
			w2ButtonLockedImage.gameObject.SetActive(true);
		}else{
			w2Button.enabled = true;

			w2ButtonLockedImage.gameObject.SetActive(false);
			w2Button.transition = Selectable.Transition.ColorTint;
		}

		
	}

	public void updateMoreText()
	{
		// Shows a thank-you text once ads are removed, otherwise a request for support.
		if(PurchaseManager.HasRemovedAds()){
			moreThanks.text = LocalizationManager.GetString("MoreThanks");
			Debug.Log("Thank you!");
		}else{
			moreThanks.text = LocalizationManager.GetString("MoreSupport");
			Debug.Log("Pleas support!");
		}
	}

	public void selectLevel(int l)
	{
		Level lev = WorldsManager.Instance.GetLevelInWorld(worldNumber,l);
		// A locked level opens the curtain instead of loading.
		if(lev.locked)
		{
			showLocked (l);
		}else{
			sirkel.showAnimation();
			SoundManager.PlaySound(SoundManager.SoundType.SwordSwosh);
			// Scene name from world letter and level number, e.g. world "B" and level 3 give
			// "LB3"; nothing loads until loadLevelToLoad runs.
			levelToLoad = "L"+world+l;
		}

	}

	public void loadLevelToLoad()
	{
		Application.LoadLevel(levelToLoad);
	}
	
	public void loadLevel(string name, float waitTime=0)
	{
		// The coroutine runs on this component, so disabling or destroying it before the wait ends
		// stops the load.
		StartCoroutine(waitAndLoadLevel(name, waitTime));
	}
	
	private IEnumerator waitAndLoadLevel(string name, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(name);
	}



	public void showLevelSelect(string w)
	{
		world = w;
		SoundManager.PlaySound(SoundManager.SoundType.LevelSelect);
		worldSelect.w1Bg.SetActive(false);
		worldSelect.w2Bg.SetActive(false);
		// "A" gives world 1 and "B" world 2; any other letter keeps the old worldNumber and leaves
		// both backgrounds hidden.
		if (world == "A") {
						worldNumber = 1;
						worldSelect.w1Bg.SetActive (true);
				} else if (world == "B") {
						worldNumber = 2;
						worldSelect.w2Bg.SetActive (true);
				}

        // Puts the level list back at normalized position (0,0) each time it opens.
        levelScrollView.normalizedPosition = Vector2.zero;

		changeState(MenuState.LevelSelect);
		levelSelect.showCanvas(false);
		levelSelect.showAnimation();
	}



	public void showLocked(int l)
	{
		// Builds the curtain for level l of the current world; l of 0 means world 2 itself is
		// locked.
		changeState(MenuState.Locked);
		SoundManager.PlaySound(SoundManager.SoundType.Open);
		locked.showCanvas(true);
		lockedTitle.text = LocalizationManager.GetString("Locked");


		
		SmartIAPItem valuepack1 = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_VALUEPACK1);
		SmartIAPItem valuepack2 = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_VALUEPACK2);
		SmartIAPItem world1 = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_WORLDPACK_PREFIX+"1"+PurchaseManager.SKU_WORLDPACK_SUFFIX);
		SmartIAPItem world2 = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_WORLDPACK_PREFIX+"2"+PurchaseManager.SKU_WORLDPACK_SUFFIX);


		// Plain label first; a known price replaces it below.
		buyFromLocked.text = LocalizationManager.GetString("Buy1");

		if(l == 0){//World 2 is locked
			lockedWorldToBuy = 2;
			PurchaseManager.shop = "locked_world_"+lockedWorldToBuy;
			// _X_ becomes the locked world's name and _Y_ world 1's name.
			lockedText.text = LocalizationManager.GetString("LockedWorldText").Replace("_X_", LocalizationManager.GetString("World2")).Replace("_Y_", LocalizationManager.GetString("World1"));
			lockShopTitle.text = LocalizationManager.GetString("World2");
			lockShopDescription.text = LocalizationManager.GetString("UnlockW2");

			if(world2 != null)
				buyFromLocked.text = LocalizationManager.GetString("Buy")+" "+ world2.price + " "+ world2.currency;
				
		}else{//This level is locked
			lockedWorldToBuy = worldNumber;
			// For level 5 of world 1: _X_ becomes 5, _Y_ the World1 text and _X-1_ becomes 4.
			lockedText.text = LocalizationManager.GetString("LockedLevelText").Replace("_X_", ""+l).Replace("_Y_", LocalizationManager.GetString("World"+worldNumber)).Replace("_X-1_", ""+(l-1));
			lockShopTitle.text = LocalizationManager.GetString("World"+worldNumber);
			lockShopDescription.text = LocalizationManager.GetString("UnlockW"+worldNumber);
			// Purchase source tag, e.g. locked_w_1_level_5.
			PurchaseManager.shop = "locked_w_"+lockedWorldToBuy+"_level_"+l;
			
			// Only worlds 1 and 2 get a price; other world numbers keep the plain label.
			if(worldNumber == 1){
				if(world1 != null)
					buyFromLocked.text = LocalizationManager.GetString("Buy")+" "+ world1.price + " "+ world1.currency;
			}else if(worldNumber == 2){
				if(world2 != null)
					buyFromLocked.text = LocalizationManager.GetString("Buy")+" "+ world2.price + " "+ world2.currency;
			}
		}

		// Same single value pack rule as in showShop.
		lockedValuePack1.SetActive(false);
		lockedValuePack2.SetActive(false);
		//load valuepacks if they are sold:
		if(canSellValuePack1()){
			lockedValuePack1.SetActive(true);
			buyVP1TLocked.text = LocalizationManager.GetString("Buy1");
			
			if(valuepack1 != null)
				buyVP1TLocked.text = LocalizationManager.GetString("Buy")+" "+ valuepack1.price + " "+ valuepack1.currency;
			
		}else if(canSellValuePack2()){
			lockedValuePack2.SetActive(true);
			buyVP2TLocked.text = LocalizationManager.GetString("Buy1");

			if(valuepack2 != null)
				buyVP2TLocked.text = LocalizationManager.GetString("Buy")+" "+ valuepack2.price + " "+ valuepack2.currency;
			
		}
	}

	public void showNothing()
	{
		changeState(MenuState.NoState);
	}



	public void onBloodOff()
	{
		// Handlers are named after the pressed button: pressing Off turns the setting on and
		// pressing On turns it off, then updateSettings swaps which button is shown.
		PrefsManager.setBoolPrefValue("pref_blood_enabled",true);
		SoundManager.PlaySplat();
		updateSettings ();
	}
	public void onBloodOn()
	{
		PrefsManager.setBoolPrefValue("pref_blood_enabled",false);
		SoundManager.PlaySound(SoundManager.SoundType.Jump);
		updateSettings ();
	}
	public void onMusicOff()
	{
		PrefsManager.setBoolPrefValue("pref_music_enabled",true);
		// Menu music restarts when music is turned on.
		SoundManager.PlayMenuMusic(false);
		updateSettings ();
	}
	public void onMusicOn()
	{
		PrefsManager.setBoolPrefValue("pref_music_enabled",false);
		SoundManager.StopMusic();
		SoundManager.PlaySound(SoundManager.SoundType.Jump);
		updateSettings ();
	}
	public void onSoundOff()
	{
		PrefsManager.setBoolPrefValue("pref_sound_enabled",true);
		// Sound is enabled before the gong so the gong is heard.
		SoundManager.SetSoundEnabled(true);
		SoundManager.PlayGong(); 
		updateSettings ();

	}
	public void onSoundOn()
	{
		// The click plays before sound is disabled so it is still heard.
		SoundManager.PlaySound(SoundManager.SoundType.Jump);
		PrefsManager.setBoolPrefValue("pref_sound_enabled",false);
		SoundManager.SetSoundEnabled(false);		
		updateSettings ();

	}
}
