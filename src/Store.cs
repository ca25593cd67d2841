/*
 * Runs the in-app store screen. It finds the pack and button textures, staggers their slide and
 * fade-in with iTween, and hides the buy button of every pack already flagged as owned in
 * PlayerPrefs. It then starts Google Play billing through the Prime31 plugin, subscribes to its
 * purchase and inventory events, and queries the eight product IDs. A tap read in Update either
 * leaves for the menu or starts a purchase. The success and inventory callbacks add each pack's
 * coins to MenuPage.TotalCoins, save them, set the pack's flag and call checkLocks so the buttons
 * match the stored flags.
 */
using UnityEngine;
using Prime31;

using System;
using System.Collections.Generic;

public class Store : MonoBehaviour 
{
	private GUITexture Optionsbg;
	private GUITexture storebg;
	private GUITexture Noads;
	private GUITexture minipack;
	private GUITexture superpack;
	private GUITexture boosterpack;
	private GUITexture hugepack;
	private GUITexture megapack;
	private GUITexture ultrapack;
	private GUITexture Propack;
	private GUITexture storeTitle;
	private GUITexture storeTitle1;
	private GUITexture BackBtn;
	private GUITexture Gplus;
	private GUITexture facebook;
	/// <summary>
	/// Set to true when the back button is tapped, just before the menu scene loads; nothing in
	/// this class clears it.
	/// </summary>
	public static bool fromStore;
	private GUITexture buyNoads;
	private GUITexture buyminiPack;
	private GUITexture buyboosterPack;
	private GUITexture buyproPack;
	private GUITexture buysuperPack;
	private GUITexture buymegaPack;
	private GUITexture buyultraPack;
	private GUITexture buyhugePack;

    public static bool Storebool = false;


    bool onTimeclick;
    bool mgamesclicked;


   void Start () 
    {
        print("this is store");
		Optionsbg = GUIUtils.FindAndFit("Optionsbg");		
		Noads = GUIUtils.FindAndFit("Noads");		
		minipack = GUIUtils.FindAndFit("minipack");		
		superpack = GUIUtils.FindAndFit("superpack");	
		boosterpack = GUIUtils.FindAndFit("boosterpack");
		hugepack = GUIUtils.FindAndFit("hugepack");
		megapack = GUIUtils.FindAndFit("megapack");
		ultrapack = GUIUtils.FindAndFit("ultrapack");
		storebg = GUIUtils.FindAndFit("storebg");		
		Propack = GUIUtils.FindAndFit("Propack");		
		storeTitle = GUIUtils.FindAndFit("storeTitle");		
		storeTitle1 = GUIUtils.FindAndFit("storeTitle1");
		BackBtn = GUIUtils.FindAndFit("BackBtn");
		Gplus = GUIUtils.FindAndFit("Gplus");
		facebook = GUIUtils.FindAndFit("facebook");
		// The buy buttons map to scene objects pack1_buy through pack8_buy in the same order as
		// the product list queried below: noads, mini, booster, pro, super, mega, ultra, huge.
		buyNoads = GUIUtils.FindAndFit("pack1_buy");		
		buyminiPack = GUIUtils.FindAndFit("pack2_buy");		
		buyboosterPack = GUIUtils.FindAndFit("pack3_buy");		
		buyproPack = GUIUtils.FindAndFit("pack4_buy");
		buysuperPack = GUIUtils.FindAndFit("pack5_buy");		
		buymegaPack = GUIUtils.FindAndFit("pack6_buy");		
		buyultraPack = GUIUtils.FindAndFit("pack7_buy");		
		buyhugePack = GUIUtils.FindAndFit("pack8_buy");

        // The two titles slide vertically and the background slides in horizontally from 0.2 s.
        // The packs then fade to full alpha one after another, from Noads at 0.6 s to hugepack at
        // 1.5 s, and the social and back buttons come last at 1.6 s.
        iTween.MoveTo(storeTitle.gameObject, iTween.Hash("y", 0.88f, "time", 1));
        iTween.MoveTo(storeTitle1.gameObject, iTween.Hash("y", 0.0f, "time", 1));
		iTween.MoveTo(Optionsbg.gameObject,iTween.Hash ("x",0.07f,"time",1,"delay",0.2f));
		iTween.FadeTo(Noads.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",0.6f));
		iTween.FadeTo(minipack.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",0.8f));
		
		iTween.FadeTo(boosterpack.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",1f));
		iTween.FadeTo(Propack.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",1.1f));
		iTween.FadeTo(superpack.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",1.2f));
		iTween.FadeTo(megapack.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",1.3f));
		iTween.FadeTo(ultrapack.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",1.4f));
		iTween.FadeTo(hugepack.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",1.5f));
		
		iTween.FadeTo(Optionsbg.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",0.3f));
		
		iTween.FadeTo(Gplus.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",1.6f));
		iTween.FadeTo(facebook.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",1.6f));
		iTween.FadeTo(BackBtn.gameObject,iTween.Hash ("alpha",1,"time",1,"delay",1.6f));

		// Stops the Google+ texture from rendering; its branch in loadonclick has an empty body.
		Gplus.enabled = false;
		AdMobAndroid.hideBanner(true);
	
		// Hides owned packs from the saved flags first, so the buttons are already right before
		// billing answers, or if the inventory query fails.
		checkLocks();

		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

		GoogleIAB.init(key);
		// Handlers are attached before queryInventory below, so the inventory result has a handler
		// when it is raised.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

	    onTimeclick = false;
        String[] names = {
             "com.galvidor.highspeedracer.noads",
             "com.galvidor.highspeedracer.minipack",
             "com.galvidor.highspeedracer.boosterpack",
             "com.galvidor.highspeedracer.propack",
             "com.galvidor.highspeedracer.superpack",
             "com.galvidor.highspeedracer.megapack",
             "com.galvidor.highspeedracer.ultrapack",
              "com.galvidor.highspeedracer.hugepack"};

        // Asks for the owned state of all eight products; the answer arrives in
        // queryInventorySucceededEvent or queryInventoryFailedEvent.
        GoogleIAB.queryInventory(names);


	    onTimeclick = false;
	}

	/// <summary>
	/// Hides the buy button of each pack whose PlayerPrefs flag is exactly the string "true"; any
	/// other stored value leaves the button alone. It only hides and never re-shows, so repeated
	/// calls change nothing further.
	/// </summary>
	void checkLocks()
	{
		if (PlayerPrefs.GetString (gameEnum.NoAds) == "true") {
						buyNoads.gameObject.SetActive (false);
				}
		if (PlayerPrefs.GetString (gameEnum.miniPack) == "true") {
						buyminiPack.gameObject.SetActive (false);
				}
		if (PlayerPrefs.GetString (gameEnum.boosterPack) == "true") {
						buyboosterPack.gameObject.SetActive (false);
				}
		if (PlayerPrefs.GetString (gameEnum.proPack) == "true") {
						buyproPack.gameObject.SetActive (false);
				}	
		if (PlayerPrefs.GetString (gameEnum.superPack) == "true") {
						buysuperPack.gameObject.SetActive (false);
				}
		if (PlayerPrefs.GetString (gameEnum.megaPack) == "true") {
						buymegaPack.gameObject.SetActive (false);
				}
		if (PlayerPrefs.GetString (gameEnum.ultraPack) == "true") {
						buyultraPack.gameObject.SetActive (false);
				}
		if (PlayerPrefs.GetString (gameEnum.hugePack) == "true") {
						buyhugePack.gameObject.SetActive (false);
				}
		}


	#region purchase events

	/// <summary>
	/// Called by the billing manager when a purchase completes, and the product ID picks the
	/// branch. The noads branch only sets its flag. Each coin pack adds a fixed amount (mini 5000,
	/// booster 10000, pro 25000, super 50000, mega 75000, ultra 150000, huge 100000), writes the
	/// total to PlayerPrefs as an int and saves it. It then sets the pack's flag and hides its buy
	/// button.
	/// </summary>
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
	    onTimeclick = false;

        if (purchase.productId == "com.galvidor.highspeedracer.noads")
        {
			PlayerPrefs.SetString (gameEnum.NoAds,"true");
			buyNoads.gameObject.SetActive (false);
				}
		if (purchase.productId == "com.galvidor.highspeedracer.minipack") {
						// Example: with 1200 coins, minipack makes 6200. The (int) cast drops any
						// fraction, and reading the saved int back makes MenuPage.TotalCoins equal
						// exactly what was stored.
						MenuPage.TotalCoins = MenuPage.TotalCoins + 5000;
						PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
						PlayerPrefs.Save ();
						MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
						PlayerPrefs.SetString (gameEnum.miniPack, "true");
			buyminiPack.gameObject.SetActive (false);
				}
		if (purchase.productId == "com.galvidor.highspeedracer.boosterpack") {
						MenuPage.TotalCoins = MenuPage.TotalCoins + 10000;
						PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
						PlayerPrefs.Save ();
						MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
						PlayerPrefs.SetString (gameEnum.boosterPack, "true");
			buyboosterPack.gameObject.SetActive (false);
				}
		if (purchase.productId == "com.galvidor.highspeedracer.propack") {
						MenuPage.TotalCoins = MenuPage.TotalCoins + 25000;
						PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
						PlayerPrefs.Save ();
						PlayerPrefs.SetString (gameEnum.proPack, "true");
			buyproPack.gameObject.SetActive (false);
				}	
		if (purchase.productId == "com.galvidor.highspeedracer.superpack") {
			MenuPage.TotalCoins = MenuPage.TotalCoins + 50000;
						PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
						PlayerPrefs.Save ();
						PlayerPrefs.SetString (gameEnum.superPack, "true");
			buysuperPack.gameObject.SetActive (false);
				}
		if (purchase.productId == "com.galvidor.highspeedracer.megapack") {
						MenuPage.TotalCoins = MenuPage.TotalCoins + 75000;
						PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
						PlayerPrefs.Save ();
						MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
						PlayerPrefs.SetString (gameEnum.megaPack, "true");
			buymegaPack.gameObject.SetActive (false);
				}
		if (purchase.productId == "com.galvidor.highspeedracer.ultrapack") {
						MenuPage.TotalCoins = MenuPage.TotalCoins + 150000;
						PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
						PlayerPrefs.Save ();
						MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
						PlayerPrefs.SetString (gameEnum.ultraPack, "true");
			buyultraPack.gameObject.SetActive (false);
				}
		if (purchase.productId == "com.galvidor.highspeedracer.hugepack") {
						MenuPage.TotalCoins = MenuPage.TotalCoins + 100000;
						PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
						PlayerPrefs.Save ();
						MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
						PlayerPrefs.SetString (gameEnum.hugePack, "true");
			buyhugePack.gameObject.SetActive (false);
				}
		// Checks every flag again so all buttons match storage, not just the one hidden above.
		checkLocks();

	}

 

    /// <summary>
    /// On a failed purchase, this queries all eight products again so the inventory callback can
    /// bring the owned flags and buttons back in line; error and response are not used.
    /// </summary>
    private void purchaseFailedEvent(string error, int response = 0)
    {
        onTimeclick = false;

        String[] names = {
             "com.galvidor.highspeedracer.noads",
             "com.galvidor.highspeedracer.minipack",
             "com.galvidor.highspeedracer.boosterpack",
             "com.galvidor.highspeedracer.propack",
             "com.galvidor.highspeedracer.superpack",
             "com.galvidor.highspeedracer.megapack",
             "com.galvidor.highspeedracer.ultrapack",
              "com.galvidor.highspeedracer.hugepack"};

        GoogleIAB.queryInventory(names);
	}



    /// <summary>
    /// Inventory failures are ignored, and the buttons keep the state checkLocks gave them from
    /// PlayerPrefs.
    /// </summary>
    private void queryInventoryFailedEvent(string error)
    {
	}

	/// <summary>
	/// Receives the products the billing service reports as owned, plus SKU details that are only
	/// logged. Each owned ID runs the same per-product branch as purchaseSucceededEvent: flag set,
	/// coins added and saved, buy button hidden. An empty purchases list changes nothing except
	/// through the final checkLocks.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		// IDs are matched by exact string equality, so an ID outside the eight listed falls
		// through every branch.
		foreach (GooglePurchase purchase in purchases) {
			if (purchase.productId == "com.galvidor.highspeedracer.noads")
			{
				PlayerPrefs.SetString (gameEnum.NoAds,"true");
				buyNoads.gameObject.SetActive (false);
            }
			if (purchase.productId == "com.galvidor.highspeedracer.minipack") {
							MenuPage.TotalCoins = MenuPage.TotalCoins + 5000;
							PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
							PlayerPrefs.Save ();
							MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
							PlayerPrefs.SetString (gameEnum.miniPack, "true");
				buyminiPack.gameObject.SetActive (false);
					}
			if (purchase.productId == "com.galvidor.highspeedracer.boosterpack") {
							MenuPage.TotalCoins = MenuPage.TotalCoins + 10000;
							PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
							PlayerPrefs.Save ();
							MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
							PlayerPrefs.SetString (gameEnum.boosterPack, "true");
				buyboosterPack.gameObject.SetActive (false);
					}
			if (purchase.productId == "com.galvidor.highspeedracer.propack") {
							MenuPage.TotalCoins = MenuPage.TotalCoins + 25000;
							PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
							PlayerPrefs.Save ();
							MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
							PlayerPrefs.SetString (gameEnum.proPack, "true");
				buyproPack.gameObject.SetActive (false);
					}	
			if (purchase.productId == "com.galvidor.highspeedracer.superpack") {
				MenuPage.TotalCoins = MenuPage.TotalCoins + 50000;
							PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
							PlayerPrefs.Save ();
							MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
							PlayerPrefs.SetString (gameEnum.superPack, "true");
				buysuperPack.gameObject.SetActive (false);
					}
			if (purchase.productId == "com.galvidor.highspeedracer.megapack") {
							MenuPage.TotalCoins = MenuPage.TotalCoins + 75000;
							PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
							PlayerPrefs.Save ();
							MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
							PlayerPrefs.SetString (gameEnum.megaPack, "true");
				buymegaPack.gameObject.SetActive (false);
					}
			if (purchase.productId == "com.galvidor.highspeedracer.ultrapack") {
							MenuPage.TotalCoins = MenuPage.TotalCoins + 150000;
							PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
							PlayerPrefs.Save ();
							MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
							PlayerPrefs.SetString (gameEnum.ultraPack, "true");
				buyultraPack.gameObject.SetActive (false);
					}
			if (purchase.productId == "com.galvidor.highspeedracer.hugepack") {
							MenuPage.TotalCoins = MenuPage.TotalCoins + 100000;
							PlayerPrefs.SetInt (gameEnum.TotalCoins, (int) MenuPage.TotalCoins);
							PlayerPrefs.Save ();
							MenuPage.TotalCoins = PlayerPrefs.GetInt (gameEnum.TotalCoins);
							PlayerPrefs.SetString (gameEnum.hugePack, "true");
				buyhugePack.gameObject.SetActive (false);
					}
		}

		// This final pass also covers packs flagged in earlier sessions that are absent from this
		// list.
		checkLocks();
	}

	#endregion

	
	// Update is called once per frame
	void Update () 
	{
		// Only the press frame of mouse button 0 is handled; Unity reports a touch as this button
		// by default.
		if( Input.GetMouseButtonDown( 0 ) )
			loadonclick( Input.mousePosition );
	}

	/// <summary>
	/// Tests the tap against each button's screen rectangle with independent ifs, so a point inside
	/// overlapping rectangles triggers all of them. GetScreenRect and the mouse position are both
	/// in screen pixels.
	/// </summary>
	void loadonclick(Vector2 position)
	{
        // Back loads NewMenu directly, without the loading scene, and the checks after it still
        // run in the same call.
        if (BackBtn.GetScreenRect().Contains(position))
        {
            fromStore = true;

                Application.LoadLevel ("NewMenu");
            }
		
        if (buyNoads.GetScreenRect().Contains(position))
        {
			// Starts the billing flow for this product, and the result comes back through
			// purchaseSucceededEvent or purchaseFailedEvent.
			GoogleIAB.purchaseProduct("com.galvidor.highspeedracer.noads", "payload that gets stored and returned");

			onTimeclick = true;
				}
			
		if (buyminiPack.GetScreenRect().Contains (position)) 
        {
				GoogleIAB.purchaseProduct("com.galvidor.highspeedracer.minipack", "payload that gets stored and returned");

			onTimeclick = true;
				}
						
		if (buyboosterPack.GetScreenRect().Contains (position)) 
        {
                GoogleIAB.purchaseProduct("com.galvidor.highspeedracer.boosterpack", "payload that gets stored and returned");

            onTimeclick = true;
				}	
		if (buyproPack.GetScreenRect().Contains (position)) 
        {
                GoogleIAB.purchaseProduct("com.galvidor.highspeedracer.propack", "payload that gets stored and returned");

			onTimeclick = true;
				}	
		if (buysuperPack.GetScreenRect().Contains (position)) 
        {
                GoogleIAB.purchaseProduct("com.galvidor.highspeedracer.superpack", "payload that gets stored and returned");

			onTimeclick = true;
				}	
		if (buymegaPack.GetScreenRect().Contains (position)) 
        {
                GoogleIAB.purchaseProduct("com.galvidor.highspeedracer.megapack", "payload that gets stored and returned");

			onTimeclick = true;
				}	
		if (buyultraPack.GetScreenRect().Contains (position)) 
        {
                GoogleIAB.purchaseProduct("com.galvidor.highspeedracer.ultrapack", "payload that gets stored and returned");

			onTimeclick = true;
				}	
		if (buyhugePack.GetScreenRect().Contains (position)) 
        {
                GoogleIAB.purchaseProduct("com.galvidor.highspeedracer.hugepack", "payload that gets stored and returned");

			onTimeclick = true;
				}	
		// The facebook and Google+ branches have empty bodies, so tapping them does nothing.
		if (facebook.GetScreenRect().Contains (position)) 
        {
				}
		if (Gplus.GetScreenRect().Contains (position)) 
        {
				}
	}
}
