/*
 * Shows either a video ad or an in-house panel between levels, then continues the game through
 * hideAd using the action given to showAd. Two static counters persist across instances: adsShown
 * counts video ads and tiredShown counts in-house panels. The panel layout and the
 * PurchaseManager.shop tag both follow tiredShown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class AdsCanvas : CanvasController
{

	public GameObject skipButton;
	public GameObject buyButton;
	public GameObject rubbel;
	public GameObject bukkene;
	public Image bukkelogo_no;
	public Image bukkelogo_en;
	public Text bukkeBuy;
	public Text buyButtonText;
	public Text stucktext;
	public Text reklametekst;
	private static int adsShown = 0;
	private static int tiredShown = 0;
	/// <summary>
	/// Only next, reload and menu lead to a Scorekeeping call.
	/// </summary>
	private string nextAction = "";
	private GameMenuCanvas gmc;



	void Start() { 
		gmc = GameObject.FindObjectOfType<GameMenuCanvas> ();
	}

	public void showAd(string nextAction) {
		Debug.Log ("Viser reklame... "+AdsCanvas.adsShown);
		this.nextAction = nextAction;
		this.showCanvas (false);
		this.bukkene.SetActive (false);
		//MINIMUM 3 EF før 1/8 ef.
		if (Advertisement.IsReady() && adsShown+tiredShown != 2 && (Random.Range(0,8) > 0 || adsShown < 3)) {
			//VISER REKLAME EF:
			adsShown++;
			// Reached only if an ad is ready, adsShown+tiredShown isn't 2, and either fewer than 3
			// ads ran or Random.Range(0,8) gave 1 to 7. With ads ready from zero, calls one and
			// two play ads and call three goes to the panel.
			this.stucktext.enabled = false;
			this.skipButton.SetActive (false);
			this.buyButton.SetActive (false);
			this.rubbel.SetActive (false);
			this.reklametekst.text = "";
			// hideAd runs for every result, so skipped or failed ads also continue the game.
			Advertisement.Show(null, new ShowOptions { 
				resultCallback = (result => {

					this.hideAd();
				})
			});
		} else {
			// A tiredShown divisible by 4 gives the bukkene panel, else one divisible by 5 gives
			// the rubbel panel, else the buy panel; 20 gives bukkene because %4 is tested first.
			tiredShown++;
			PurchaseManager.shop = "ads"+tiredShown;
			//TREEE ALTERNATIVER FOR 10 Er:
			if(tiredShown %4 == 0) { //:) Bukke!
				this.skipButton.SetActive(true);
				Debug.Log("bukkeshow");
				this.rubbel.SetActive (false);
				this.buyButton.SetActive (false);
				this.stucktext.enabled = false;
				this.bukkene.SetActive (true);
				this.bukkelogo_en.enabled = false;
				this.bukkelogo_no.enabled = false;
				if(Localization.language == "Norsk") {
					this.bukkelogo_no.enabled = true;						
				} else {
					this.bukkelogo_en.enabled = true;		
				}
				this.stucktext.enabled = false;
			} else if(tiredShown %5==0) {  //:( rubbel!
				this.skipButton.SetActive (true);
				this.rubbel.SetActive (true);
				this.buyButton.SetActive (false);
				this.stucktext.enabled = true;
				this.stucktext.text = LocalizationManager.GetString("Stuck");
				// Int Random.Range excludes 4, so the keys are Stuck1 to Stuck3.
				this.reklametekst.text = LocalizationManager.GetString("Stuck"+Random.Range(1,4));
			} else {			//FIN VANLIG REKLAME!
				this.stucktext.enabled = false;
				this.skipButton.SetActive (true);
				this.buyButton.SetActive (true);
				this.rubbel.SetActive (true);
				buyButtonText.text = LocalizationManager.GetString ("Buy1");
				// tiredShown 1, 2, 3 gives Ads2, Ads3, Ads1.
				this.reklametekst.text = LocalizationManager.GetString("Ads"+(1+tiredShown%3));
				SmartIAPItem productPrice  = SmartIAP.Instance().GetItemInfo(PurchaseManager.SKU_REMOVEADS);
				if(productPrice != null) {
						buyButtonText.text = LocalizationManager.GetString ("Buy")+" "+productPrice.price+" "+productPrice.currency;
				}
			}
		}
	}

	public void buyAwayAdsFromAd() {
		Debug.Log ("Forsøker å kjøpe bort reklamen fra reklame...");

		PurchaseManager.PurchaseRemoveAds();
	}

	public void purchaseCompleted() {
		this.hideAd();
	}

	public void purchaseFailed() {
	}

	public void hideAd() {
		if (nextAction == "next") {
			Scorekeeping.Instance.nextLevel (0);
		} else if (nextAction == "reload") {
			Scorekeeping.Instance.reload (0);
		} else if (nextAction == "menu") {
			Scorekeeping.Instance.menu (0);
		} else {
			Debug.LogWarning("AdsCanvas - no nextAction");
		}
	}
}
