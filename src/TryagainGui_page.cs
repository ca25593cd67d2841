/*
 * Drives the game-over screen. Start sizes the title, footer, score panel and buttons from the
 * screen size, shows a popup ad for the level-fail state and schedules a full ad one second later.
 * Update waits until the follow camera reports it has stopped. It then fills the result texts once
 * from the car's level stats, adds the coin, distance, overtake and time bonuses to
 * MenuPage.TotalCoins and saves the total. Taps go to loadonclick, which restarts the game,
 * returns to the menu through the loading scene, or shares.
 */
using UnityEngine;

public class TryagainGui_page : MonoBehaviour 
{
	
	/// <summary>
	/// Set to the running instance in Start and null before that.
	/// </summary>
	public static TryagainGui_page mee = null;	

	public GUITexture moregamesGui;
	
	public GUITexture ContinueGui;
	
	public GUITexture BackGui;

    public GUIText LevelScore;
	public GUIText TotalDistanceText;
	public GUIText ScoreeText;
	public GUIText OvertakesText;
	public GUIText TimeBonusText;
	
	public GUITexture TryTitle;
	
	public GUITexture TryFooter;
	
	public GUITexture yourScore;
	public GUITexture HomeGui;
	public GUITexture TryGui;
	public GUITexture MoreGui;

	private GUITexture fbBtns;
	
	private GUITexture AchiGui;
	
	private GUITexture leadrGui;

    GameObject Playareacontrols;

    public static bool fromfail;

    private GUITexture UpgradeNow;


    /// <summary>
    /// Guards the result block in Update so the bonuses reach the saved total once per screen, not
    /// once per frame.
    /// </summary>
    bool runonce = true;

    public static bool showupgradefromtry;
	void Start () 
	{
		mee = this;
        runonce = true;
        fromfail = true;

		fbBtns = GUIUtils.FindAndFit("facebooks");

        showupgradefromtry = false;

        Playareacontrols = GameObject.Find("NewPlayareabtns");
        // These sizes use integer screen math: on 1280x720, Screen.height / 200 is 3 and
        // Screen.height / 6 is 120, while the score panel's float division gives 853.3 x 480.
        TryTitle.pixelInset = new Rect(0, Screen.height / 200, Screen.width, Screen.height / 6);
        TryFooter.pixelInset = new Rect(0, Screen.height / 200, Screen.width, Screen.height / 6);
        yourScore.pixelInset = new Rect(0, Screen.height / 200, Screen.width/1.5f, Screen.height/1.5f);
        
        // The buttons are squares of Screen.width / 15, which is 85 px on a screen 1280 pixels
        // wide.
        HomeGui.pixelInset = new Rect(0, Screen.height / 180, Screen.width / 15, Screen.width / 15);
        TryGui.pixelInset = new Rect(0, Screen.height / 150, Screen.width / 15, Screen.width / 15);
        MoreGui.pixelInset = new Rect(0, Screen.height / 200, Screen.width / 15, Screen.width / 15);

       UpgradeNow = GUIUtils.FindAndFit("upragdebtn");

		AchiGui = GUIUtils.FindAndFit("AchivGui");
		leadrGui = GUIUtils.FindAndFit("LeadrBoardGUI");

        Invoke("addDelayLCompl", 1.0f);

        Invoke("delaySubmitScore", 0.5f);

		GameObject.Find("DistanceText").GetComponent<AudioSource>().Play ();
        IntegerAdsManager.Instance.ShowPopupAd(GameState.LEVEL_FAIL);

	}
	

    void calladd()
    {
    }



	void addDelayLCompl ()
	{
        IntegerAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
    }
    void delaySubmitScore ()
    {
    
	}

	/// <summary>
	/// Each button is tested on its own, and fromfail is set to true on every tap, whether or not a
	/// button is hit.
	/// </summary>
	void loadonclick(Vector2 position)
    {
		
        fromfail = true;

        if (ContinueGui.GetScreenRect().Contains(position))
        {
            // The scene change goes through the loading scene, which is handed the target through
            // Loading.levelName before it loads.
            Loading.loadNow = false;
			Loading.levelName = "MainGame";

			Application.LoadLevel("loading");
        }
		
		if (moregamesGui.GetScreenRect ().Contains (position)) {
            // Appends the old newgamename to oldgames with an underscore, then sets newgamename to
            // newgms; for example, oldgames "_a" with newgamename "b" becomes "_a_b".
            PlayerPrefs.SetString("oldgames", PlayerPrefs.GetString("oldgames") + "_" + PlayerPrefs.GetString("newgamename"));
            PlayerPrefs.SetString("newgamename", "newgms");

						print ("moregamesGui");		
				}
		
        if (BackGui.GetScreenRect().Contains(position))
        {

            Loading.loadNow = false;
			Loading.levelName = "NewMenu";

			Application.LoadLevel("loading");
			print ("tryMeny");
				}
        if(UpgradeNow.GetScreenRect().Contains(position))
        {
            showupgradefromtry = true;
			Loading.loadNow = false;
			Loading.levelName = "NewMenu";
			Application.LoadLevel("loading");
            Invoke("calladd", 2.2f);
           
        }	
        //fbBtns
        if (fbBtns.GetScreenRect().Contains(position)) 
        {
			print ("fbBtns");
            IntegerAdsManager.Instance.Share();
            
        }
		
		if (AchiGui.GetScreenRect().Contains (position)) 
		{
			print("AchiGui");
		}

		if (leadrGui.GetScreenRect().Contains (position)) 
		{
		print("leadrGui");
	  }	
}
	
	// Update is called once per frame
	void Update () 
	{
        if (camfollow.mee.stopthiscamera && runonce)
        {

            Playareacontrols.SetActive(false);

            ScoreeText.fontSize = (Screen.width / 30);
            ScoreeText.pixelOffset = new Vector2(Screen.width / 1.8f, Screen.height / 1.8f);
        
            ScoreeText.text = "Coins Earned       : " + carControlls.mee.levelScore+" $  ";

            TotalDistanceText.fontSize = (Screen.width / 30);
            TotalDistanceText.pixelOffset = new Vector2(Screen.width / 1.8f, Screen.height/ 2.1f);            
            TotalDistanceText.text = "Total Distance   : " + carControlls.mee.LevelDistance + " km  ";

            OvertakesText.fontSize = (Screen.width / 35);
            OvertakesText.pixelOffset = new Vector2(Screen.width / 1.8f, Screen.height/ 2.5f);            
            OvertakesText.text = "Close OverTakes      : " + carControlls.mee.CloseOverTakes;

            TimeBonusText.fontSize = (Screen.width / 35);
            TimeBonusText.pixelOffset = new Vector2(Screen.width / 1.8f, Screen.height / 3);
            // The time bonus is 10 per second: 2 min 15 s gives 10 × 135 = 1350.
            TimeBonusText.text = "Time Bonus               : " + 10 * (camfollow.displayMinutes * 60 + camfollow.displaySeconds) + " $";

            var distanceBonus = carControlls.mee.LevelDistance * 10f;
            var overtakesBonus = carControlls.mee.CloseOverTakes * 50f;
            var timeBonus = 10f * ((camfollow.displayMinutes * 60f) + camfollow.displaySeconds);

            // Example: 3 km, 4 close overtakes, a 1350 time bonus and a levelScore of 500 add 30 +
            // 200 + 1350 + 500 = 2080 coins.
            MenuPage.TotalCoins = MenuPage.TotalCoins + distanceBonus + overtakesBonus + timeBonus + carControlls.mee.levelScore;

            LevelScore.text = MenuPage.TotalCoins + "";

            PlayerPrefs.SetInt(gameEnum.TotalCoins, (int)MenuPage.TotalCoins);
            PlayerPrefs.Save();

            runonce = false;
        }
		
		if (Input.GetMouseButtonDown(0))
			loadonclick(Input.mousePosition);
	}
}
