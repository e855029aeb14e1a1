/// <summary>
/// Acts as the central controller. Setup builds the App model, fills the profile with its starting
/// values, finds the scene objects and maps UI and platform event names to handler methods by
/// string. It then loads local and remote data and starts a save loop that repeats every five
/// seconds. During play, the player moves letter keys into word slots (wordKeys). Each placement
/// saves and checks the solution, and a win awards prizes and advances the level. Powerups, the
/// wheel, purchases and rewarded videos all change the balances through UpdateCoins and UpdateGems.
/// Almost every method reads and changes the shared myProfile, which model.SaveData persists.
/// </summary>
public class AppController : Controller
{
    /// <summary>
    /// Set to model.myProfile in Setup, so it is the same profile object the model saves and loads;
    /// handlers change it directly and then call model.SaveData.
    /// </summary>
    Profile myProfile;
    App model;
    /// <summary>
    /// Holds the scene GameObjects found in Setup; handlers call it to open and close windows and
    /// to refresh the displayed profile.
    /// </summary>
    ScenesController scenesController;
    /// <summary>
    /// Uploads and downloads the profile as JSON; SaveSyncData and LoadSyncData both pass their
    /// payload under the field name "data".
    /// </summary>
    SyncController sync;

    public AppController()
    {
        
    }

    /// <summary>
    /// Order matters here: the config must be loaded before myProfile is read from the model,
    /// scenes must be set up before key counts are read from the game scene, and model data must be
    /// loaded before the remote sync starts. base.Setup runs last.
    /// </summary>
    public override void Setup()
    {
        model = new App();
        model.isSync = false;

        model.firstTimePW = true;

        // LoadConfig fills model.myProfile and the tasks, domains, words and powerups arrays that
        // the loops below read.
        model.LoadConfig("settings");
        myProfile = model.myProfile;
        model.Setup();

        model.ChangeLanguage(myProfile.lang);

        // These starting values are assigned before model.LoadData is called further down.
        myProfile.level = 1;
        myProfile.numWin = 0;
        myProfile.rndLevel = -1;
        myProfile.consDays = 0;
        // Builds the id by adding a random number from Utils.Random(0, 999999999) to the current
        // UTC value and turning the sum into a string.
        myProfile.id = (Utils.GetTodayUTC() + Utils.Random(0, 999999999)).ToString();
        myProfile.facebookID = string.Empty;
        myProfile.consDaysServed = false;
        myProfile.freeWheel = false;
        myProfile.notifServed = false;
        myProfile.numTasks = 0;
        myProfile.removeAds = false;
        myProfile.isSound = true;
        myProfile.isMusic = true;
        myProfile.canRate = true;
        myProfile.canShowShare = true;

        // Creates one TaskProfile per configured task at the same index; DoAfterSync relies on
        // this alignment when it copies model.tasks[i].id into myProfile.tasks[i].
        myProfile.tasks = new TaskProfile[model.tasks.Length];
        for (int i = 0; i < model.tasks.Length; i++)
        {
            TaskProfile tsk = new TaskProfile();
            tsk.progress = 0;
            tsk.newCup = false;

            myProfile.tasks[i] = tsk;
        }

        // Each DomainProfile copies the id of the configured domain at the same index and starts
        // with zero wins.
        myProfile.domains = new DomainProfile[model.domains.Length];
        for (int i = 0; i < model.domains.Length; i++)
        {
            DomainProfile dom = new DomainProfile();
            dom.numWin = 0;
            dom.id = model.domains[i].id;

            myProfile.domains[i] = dom;
        }

        myProfile.wordsSameFirstLetter = new System.Collections.Generic.List<WordProfile>();
        myProfile.wordsSameLength = new System.Collections.Generic.List<WordProfile>();
        // Creates one WordProfile per distinct word length, skipping lengths that are already
        // present. Example: words of lengths 4, 5, 4 give two entries, for 4 and 5, in the order
        // first seen.
        for (int i = 0; i < model.words.Length; i++)
        {
            Word wo = model.words[i];

            int wlen = wo.GetLength();
            WordProfile wlenA = myProfile.GetWordSameLength(wlen);
            if (wlenA == null)
            {
                WordProfile wp = new WordProfile();
                wp.numLetters = wlen;
                wp.numWin = 0;

                myProfile.wordsSameLength.Add(wp);
            }
        }

        // Does the same for first letters. Example: words starting A, B, A give entries for A and
        // B only.
        for (int i = 0; i < model.words.Length; i++)
        {
            Word wo = model.words[i];

            string wLetter = wo.GetFirstLeter();
            WordProfile wByLetter = myProfile.GetWordSameFirstLetter(wLetter);
            if(wByLetter == null)
            {
                WordProfile wp = new WordProfile();
                wp.letter = wLetter;
                wp.numWin = 0;

                myProfile.wordsSameFirstLetter.Add(wp);
            }
        }

        


        // Each powerup starts with numUse equal to its maxUse. A value of -1 is treated elsewhere
        // as unlimited: it is never decremented and always passes the check in PowerupClicked.
        myProfile.powerups = new PowerupProfile[model.powerups.Length];
        for(int i = 0; i < model.powerups.Length; i++)
        {
            Powerup pw = model.powerups[i];
            PowerupProfile powp = new PowerupProfile();
            powp.id = pw.id;
            powp.numUse = pw.maxUse;
            myProfile.powerups[i] = powp;
        }

        // Scene roots are looked up by name. The three prize windows and pwConfirm all resolve the
        // same "PrizeWindow" object.
        scenesController = new ScenesController().SetModel(new Scenes());
        scenesController.model.settings = Utils.Find("Settings");
        scenesController.model.cover = Utils.Find("Cover");
        scenesController.model.game = Utils.Find("Game");
        scenesController.model.achievements = Utils.Find("Achievements");
        scenesController.model.bank = Utils.Find("Bank");
        scenesController.model.domain = Utils.Find("Domain");
        scenesController.model.wheel = Utils.Find("Wheel");
        scenesController.model.prizeWindowGems = Utils.Find("PrizeWindow");
        scenesController.model.prizeWindowCoins = Utils.Find("PrizeWindow");
        scenesController.model.prizeWindowWheel = Utils.Find("PrizeWindow");
        scenesController.model.tropheeWin = Utils.Find("TropheeWin");
        scenesController.model.noMoney = Utils.Find("NoMoney");
        scenesController.model.pwConfirm = Utils.Find("PrizeWindow");
        scenesController.model.skipLevel = Utils.Find("SkipLevel");
        scenesController.model.ask = Utils.Find("Ask");

        // The scenes controller gets the app model before its own Setup runs.
        scenesController.model.app = model;
        scenesController.Setup();

        // Key and slot limits come from the game scene's child counts. Example: eight children
        // under "keys" give maxLetters 8.
        model.maxLetters = Utils.Find("keys", scenesController.model.game).transform.childCount;
        model.maxWordLetters = Utils.Find("letters", Utils.Find("middle", scenesController.model.game)).transform.childCount;
        model.maxPics = 4;

        // Each event name is bound to a handler by its method name as a string. Renaming a handler
        // below needs the matching string changed here. Several events share one handler, such as
        // RemoveAds and OnBuyItem.
        RegisterAction(Cover.BTN_PLAY_CLICKED, "StartGame");
        RegisterAction(Cover.BTN_MORE_CLICKED, "DoMoreGames");
        RegisterAction(Cover.BTN_DAILY_CLICKED, "DoDailyBonus");
        RegisterAction(Game.BTN_BACK_CLICKED, "CloseGame");
        RegisterAction(Game.BTN_POWERUPS_CLICKED, "ShowPowerups");
        RegisterAction(Game.BTN_POWERUPS_CLOSE_CLICKED, "ClosePowerups");
        RegisterAction(Game.BTN_POWERUP_EXECUTE, "PowerupClicked");
        RegisterAction(Game.KEY_CLICKED, "KeyClicked");
        RegisterAction(Game.WORD_KEY_CLICKED, "WordKeyClicked");
        RegisterAction(Game.BTN_WINDOW_CLICKED, "WindowClick");
        RegisterAction(Game.BTN_CONTINUE_CLICKED, "ShowGame");
        RegisterAction(Game.REMOVE_ADS, "RemoveAds");
        RegisterAction(Game.MORE_GAMES, "DoMoreGames");
        RegisterAction(Game.EXTRA_PACKAGE_CLICKED, "OnBuyItem");
        RegisterAction(Game.DEBUG_WHEEL, "DebugWheel");
        RegisterAction(Wheel.BTN_ROLL_CLICKED, "DoWheelRoll");
        RegisterAction(Wheel.END, "WheelEnd");
        RegisterAction(FacebookModel.CONNECT, "OnFacebookConnect");
        RegisterAction(FacebookModel.INVITE_SENT, "OnFacebookInviteSent");
        RegisterAction(FacebookModel.CONNECT_ERROR, "OnFacebookConnectError");
        RegisterAction(FacebookModel.SCREEN_SHARED, "OnFacebookScreenShared");
		RegisterAction(FacebookModel.LOGGED_FOR_PUBLISH, "onLFB");
        RegisterAction(FacebookModel.SHARE_ERROR, "OnShareError");
        RegisterAction(FacebookModel.SHARE_SENT, "OnShareSent");
        RegisterAction(PwConfirm.CONFIRM, "ConfirmPowerup");
        RegisterAction(BankItem.SELECTED, "OnBuyItem");
        RegisterAction(TropheeWin.DOUBLE_CLICKED, "DoubleClicked");
        RegisterAction(TropheeWin.REMOVE_ADS, "RemoveAds");
        RegisterAction(SkipLevel.BUY, "DoBuySkipLevel");
        RegisterAction(Ask.SHARE, "FacebookShareScreen");
        RegisterAction(Achevements.SHARE, "FacebookAchievementsShare");
        RegisterAction(Settings.SET_SOUND, "SetSound");
        RegisterAction(Settings.SET_MUSIC, "SetMusic");
        RegisterAction(Settings.SHARE, "FacebookShareBtn");
        RegisterAction(Settings.INVITE, "FacebookInviteFriends");
        RegisterAction(Settings.RATE, "DoRate");
        RegisterAction(Settings.REMOVE_ADS, "RemoveAds");
        RegisterAction(NoCoinsBank.REWARD, "NoCoinsRewards");
        RegisterAction(TropheeWin.CONTINUE, "TropheeContinue");
        RegisterAction(UnityReward.COMPLETED, "RewardCompleted");
        RegisterAction(UnityReward.ERROR, "RewardError");
        RegisterAction(IAP.BOUGHT, "ItemBought");
        RegisterAction(Event.CLICK, "OnClick");

        // The first ChangeLevel, Reset and LoadData use the default level 1. ChangeLevel runs
        // again after LoadData, reading myProfile.level afresh so it picks up any level LoadData
        // restored, and the result is saved.
        model.ChangeLevel(myProfile.level, false);
        model.Reset();
        model.LoadData();

        
        model.ChangeLevel(myProfile.level, false);
        model.LoadData();
        model.SaveData();

        // Sync settings: a 15 second timeout, separate load and save endpoints on the sync server,
        // and "data" as the field name.
        sync = new SyncController();
        Sync syncM = new Sync();
        syncM.timeOut = 15;
        syncM.serverIP = "http://sync.example/";
        syncM.loadPath = "load.php";
        syncM.savePath = "save.php";
        syncM.dataName = "data"; 
        sync.SetModel(syncM);
		
        FacebookController.Start();
        // LoadSyncData either starts a remote load or calls DataLoaded at once. In both cases
        // DataLoaded then runs DoAfterSync and starts the SaveSyncData loop.
        LoadSyncData();


        // The Facebook button is shown and wired to FacebookLogin. DataLoaded hides it again when
        // a facebookID is already stored.
        UnityEngine.GameObject fb = Utils.Find("btnFacebook", scenesController.model.cover);
        Utils.SetVisibility(fb, true);
        DoClick(fb, "FacebookLogin");

        model.sndClick = Utils.FindInMain("ping");
        model.sndAch = Utils.FindInMain("achievements");
        model.sndEndGame = Utils.FindInMain("levelwin");
        model.sndWrong = Utils.FindInMain("wrong");
        model.sndLetter = Utils.FindInMain("letter");

        // The static sound and music flags mirror the profile so code without the profile can read
        // them; SetSound and SetMusic keep both in step.
        App.IS_SOUND = myProfile.isSound;
        App.IS_MUSIC = myProfile.isMusic;
        UpdateMusic();

        AdMob.Setup();
        // The bottom banner is shown only when ads have not been removed; ItemBought destroys ads
        // when a no-ads item is bought.
        if (!myProfile.removeAds)
        {
            AdMob.ShowBottom();
        }

        UnityReward._Setup();
        IAP._Setup(model.bankCoinsItems, model.bankGemsItems, model.extraPackages, model.skipLevel);

        Rate.Setup();

        // Fetches the more-games XML in the background; the reply arrives in GetMoreGamesData,
        // which is named here by string.
        Utils.GetWWW(this, "GetMoreGamesData", "http://sync.example/moregames/moregames.xml");

        base.Setup();
    }

    /// <summary>
    /// Runs only on a successful reply. It reads the text of the first &lt;link&gt; element into
    /// moreGamesUrl and the first &lt;image&gt; element as an image address, then downloads that
    /// image into OnMoreGamesRet.
    /// </summary>
    public void GetMoreGamesData(string response, string data)
    {
        if (response == Sync.RESPONSE)
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            // Clearing XmlResolver stops LoadXml from resolving external resources such as DTDs
            // while parsing the reply.
            xml.XmlResolver = null;
            xml.LoadXml(data);
            System.Xml.XmlNodeList nodes = xml.GetElementsByTagName("link");
            string url = nodes.Item(0).InnerText;
            model.moreGamesUrl = url;

            nodes = xml.GetElementsByTagName("image");
            string imageUrl = nodes.Item(0).InnerText;

            Utils.GetWWWImage(this, "OnMoreGamesRet", imageUrl);
        } 
    }

    /// <summary>
    /// The texture is kept only on success, so moreGamesTexture stays unset if the download fails.
    /// </summary>
    public void OnMoreGamesRet(string response, UnityEngine.Texture2D tex)
    {
        if (response == Sync.RESPONSE)
        {
            model.moreGamesTexture = tex;
        }
    }

    /// <summary>
    /// Bound to Event.CLICK, so the click sound plays for every click event.
    /// </summary>
    public void OnClick()
    {
        Utils.PlaySound(model.sndClick);
    }
	

	
	#region facebook

	/// <summary>
	/// Writes the publish-login result onto the cover text.
	/// </summary>
	public void onLFB(string param)
	{
		Utils.SetText(scenesController.model.cover, "publish " + param);
	}
	
    /// <summary>
    /// Sets isSync, which stops SaveSyncData from uploading, and hides the whole UI while login is
    /// in progress. OnFacebookConnect or OnFacebookConnectError handles the result.
    /// </summary>
    public void FacebookLogin()
    {
        model.isSync = true;
        Utils.SetVisibility(Utils.GetRoot(), false);
        FacebookController.Login();
    }

    /// <summary>
    /// Restores the UI hidden by FacebookLogin, shows the login button again and lets uploads
    /// resume.
    /// </summary>
    public void OnFacebookConnectError()
    {
        Utils.SetVisibility(Utils.GetRoot(), true);
        Utils.SetVisibility(Utils.Find("btnFacebook", scenesController.model.cover), true);
        model.isSync = false;
        Utils.SetText(scenesController.model.cover, "facebook connect error");
    }

    /// <summary>
    /// Clears canRate after opening the rating dialog and saves the flag.
    /// </summary>
    public void DoRate()
    {
        Rate.Show();
        myProfile.canRate = false;
        this.model.SaveData();
    }

    public void SetSound(bool val)
    {
        myProfile.isSound = val;
        App.IS_SOUND = val;
        this.model.SaveData();
    }

    /// <summary>
    /// Turns the background music on or off by enabling or disabling the AudioSource on "bg_music"
    /// to match App.IS_MUSIC.
    /// </summary>
    public void UpdateMusic()
    {
        UnityEngine.GameObject music = Utils.FindInMain("bg_music");
        UnityEngine.AudioSource msrc = music.GetComponent<UnityEngine.AudioSource>();
        msrc.enabled = App.IS_MUSIC;
    }

    public void SetMusic(bool val)
    {
        myProfile.isMusic = val;
        App.IS_MUSIC = val;
        UpdateMusic();
        this.model.SaveData();
    }


    public void OnShareError()
    {

    }

    /// <summary>
    /// Pays the gems of the bank item remembered before sharing. Clearing crrBankItem means a later
    /// share callback without a new item pays nothing. canShowShare is cleared and saved.
    /// </summary>
    public void OnShareSent()
    {
        if (FacebookController.crrBankItem != null)
        {
            UpdateGems(FacebookController.crrBankItem.gems);
            FacebookController.crrBankItem = null;

            myProfile.canShowShare = false;
            this.model.SaveData();
        }
    }

    public void FacebookShare()
    {
        FacebookController.Share(model.shareTitle, model.shareDesc,this.model.shareLink);
    }

    /// <summary>
    /// Uses the first gems bank item marked share as the reward for this share. If no item is
    /// marked, nothing is shared.
    /// </summary>
    public void FacebookShareBtn()
    {
        for(int i = 0; i < model.bankGemsItems.Length;i++)
        {
            if(model.bankGemsItems[i].share)
            {
                FacebookController.crrBankItem = model.bankGemsItems[i];
                FacebookShare();

                return;
            }
        }
    }

    /// <summary>
    /// Takes a screenshot and passes the title and description through to OnScreenShot, which is
    /// named by string.
    /// </summary>
    public void FacebookAchievementsShare()
    {
        Utils.GetScreenShot(this, "OnScreenShot", model.shareProgressTitle, model.shareProgressDesc, "screenShot.png");
    }

    public void FacebookShareScreen()
    {
        Utils.GetScreenShot(this, "OnScreenShot", model.shareScreenTitle, model.shareScreenDesc, "screenShot.png");
    }

    /// <summary>
    /// Uploads and shares the screen with the given title and description.
    /// </summary>
    public void OnScreenShot(string title, string desc, string picName)
    {
        Utils.SaveScreenAndShare(title, desc, "http://screenshots.example/unityscreenshot/create.php");
    }

    public void FacebookInviteFriends()
    {
        FacebookController.InviteFriends("https://fb.me/APP_LINK_ID", this.model.shareLink);
    }

    /// <summary>
    /// Each sent invite pays coinsPerFriend through UpdateCoins, so it is doubled when isDouble is
    /// set.
    /// </summary>
    public void OnFacebookInviteSent()
    {
        UpdateCoins(model.coinsPerFriend);
    }

    /// <summary>
    /// Only a new facebookID changes anything. It hides the login button, stores the id, grants
    /// gemsForLoginFacebook and reloads the remote data for that id. Connecting with the id already
    /// stored grants nothing and leaves the rest unchanged.
    /// </summary>
    public void OnFacebookConnect(string id)
    {
        model.isSync = false;
        if (id != myProfile.facebookID)
        {
            Utils.SetVisibility(Utils.Find("btnFacebook", scenesController.model.cover), false);
            Utils.SetText(scenesController.model.cover, "facebook id " + id);

            myProfile.facebookID = id;
            UpdateGems(model.gemsForLoginFacebook);
            LoadSyncData();
        }
    }
    public void OnFacebookScreenShared(string param)
    {
        Utils.SetText(scenesController.model.cover, "screen msg " + param);
    }
    #endregion

    /// <summary>
    /// With a stored facebookID, it hides the UI, sets isSync so no upload runs during the load,
    /// and asks the server for the data under that id. Without one, it calls DataLoaded directly
    /// with a success response and an empty message, so local-only play takes the same post-load
    /// steps.
    /// </summary>
    public void LoadSyncData()
    {
        if (myProfile.facebookID != string.Empty)
        {
            model.isSync = true;
            Utils.SetVisibility(Utils.GetRoot(), false);

            WWWModel[] m = new WWWModel[1];
            m[0] = new WWWModel();
            m[0].data = "data";
            m[0].value = myProfile.facebookID;
            sync.LoadData(this, "DataLoaded", m);
        } 
        else
        {
            DataLoaded(Sync.RESPONSE, string.Empty);
        }
    }

    /// <summary>
    /// Shows the UI again and prints the sync status on the cover. The remote profile is used only
    /// on success with a non-empty message and a remote level at least equal to the local level.
    /// Example: local level 12 and remote level 10 keep the local profile, while remote level 12
    /// replaces it.
    /// </summary>
    public void DataLoaded(string param, string msg)
    {

        Utils.SetVisibility(Utils.GetRoot(), true);
        Utils.SetText(scenesController.model.cover, param + ", " + msg);
        if (param != Sync.RESPONSE)
        {
        }
        else if (msg != string.Empty)
        {
            TmpSyncModel tsm = new TmpSyncModel();
            tsm.SetDataFromJson(msg);
            if (tsm.level >= myProfile.level)
            {
                // After the remote JSON replaces the profile, it is saved and the level, board and
                // model data are rebuilt from it in the same order as in Setup.
                myProfile.SetDataFromJson(msg);
                model.SaveData();
                model.ChangeLevel(myProfile.level, false);
                model.Reset();
                model.LoadData();
            }
        }

        if (model.myProfile.facebookID != string.Empty)
        {
            Utils.SetVisibility(Utils.Find("btnFacebook", scenesController.model.cover), false);
        }
        else
        {
            Utils.SetVisibility(Utils.Find("btnFacebook", scenesController.model.cover), true);
        }
        // On failure isSync stays true, so SaveSyncData skips uploads and only reschedules itself.
        model.isSync = param != Sync.RESPONSE;

        // Always returns to the cover, then applies the daily rewards and starts the save loop
        // that repeats every five seconds.
        CloseGame();

        DoAfterSync();
        SaveSyncData();
    }

    /// <summary>
    /// Assumes myProfile.tasks is index-aligned with model.tasks, as Setup builds it. It refreshes
    /// each task's id and date state before the reward checks.
    /// </summary>
    public void DoAfterSync()
    {
        for(int i = 0; i < myProfile.tasks.Length;i++)
        {
            myProfile.tasks[i].id = model.tasks[i].id;
            myProfile.tasks[i].CheckSetLastDate();
            myProfile.tasks[i].Check_Expired(model.tasks[i]);
        }

        // Schedules each configured notification at days × 86400 seconds. Example: days 3 gives
        // 259200 seconds. "%f" in the title is replaced by the first letter of the current word
        // when showFirstLetter is set.
        for(int i = 0; i < model.notifications.Length;i++)
        {
            Notification notif = model.notifications[i];
            string desc = notif.title;
            if(notif.showFirstLetter)
            {
                desc = desc.Replace("%f", myProfile.crrWord.GetFirstLeter());
            }
            Utils.SendNotification(notif.days * 24 * 3600, desc);
        }

        // Needs a non-empty userReturn array.
        int maxDays = model.userReturn[model.userReturn.Length - 1].day; //ultima zi => maxim

        // A lastDate of 0 means no visit has been recorded yet, so the streak starts from zero
        // today.
        if (myProfile.lastDate == 0)
        {
            myProfile.lastDate = Utils.GetTodayUTC();
            myProfile.consDaysServed = false;
            myProfile.consDays = 0;
        }
        else
        {
            long dif = Utils.GetDateDif(Utils.GetTodayUTC(), myProfile.lastDate);
            // A negative difference, where today is earlier than the stored date, restarts the
            // streak.
            if (dif < 0)
            {
                myProfile.lastDate = Utils.GetTodayUTC();
                myProfile.consDays = 0;
                myProfile.consDaysServed = false;
            }
            else
            {
                int oneDay = 1 * 24 * 3600;
                int twoDays = 2 * 24 * 3600;
                // A gap from one to two days, both ends included, extends the streak. A longer gap
                // resets it. A gap shorter than a day changes nothing, not even lastDate. Example:
                // maxDays 7 and consDays 7 on the next day give 8, which resets the streak to 0.
                if (dif >= oneDay && dif <= twoDays)
                {
                    myProfile.consDays++;

                    myProfile.lastDate = Utils.GetTodayUTC();
                    myProfile.consDaysServed = false;

                    if (myProfile.consDays > maxDays)
                    {
                        myProfile.consDays = 0;
                        myProfile.consDaysServed = false;
                    }
                }
                else if (dif > twoDays)
                {
                    myProfile.lastDate = Utils.GetTodayUTC();
                    myProfile.consDays = 0;
                    myProfile.consDaysServed = false;
                }
            }
        }

        // Pays the userReturn entry at consDays - 1 once per streak day. Example: consDays 1 pays
        // entry 0. consDaysServed stops a second payout on the same day, and consDays 0 pays
        // nothing.
        if (!myProfile.consDaysServed)
        {
            if (myProfile.consDays > 0 && myProfile.consDays <= maxDays)
            {
                myProfile.consDaysServed = true;
                int gems = model.userReturn[myProfile.consDays - 1].gems;
                int coins = model.userReturn[myProfile.consDays - 1].coins;

                if (gems > 0)
                {
                    myProfile.lastGemsWin = gems;
                    UpdateGems(gems);
                    scenesController.ShowPrizeWindowGems();
                }

                if (coins > 0)
                {
                    myProfile.lastWin = coins;
                    UpdateCoins(coins);
                    scenesController.ShowPrizeWindowCoins();
                }
            }
        }

        if (myProfile.notifLastDate == 0)
        {
            myProfile.notifLastDate = Utils.GetTodayUTC();
            myProfile.notifServed = false;
        }
        else
        {
            // The date difference is measured from notifLastDate, the time the last notification
            // prize was paid, or the first time this check ran.
            long dif = Utils.GetDateDif(Utils.GetTodayUTC(), myProfile.notifLastDate);
            if (dif < 0)
            {
                myProfile.notifLastDate = Utils.GetTodayUTC();
                myProfile.notifServed = false;
            }
            else
            {
                Notification notif = null;
                // Keeps the last notification in array order whose threshold the elapsed time has
                // reached. Example: thresholds of 1, 3 and 7 days with 4 days elapsed pick the
                // 3-day entry.
                for (int i = 0; i < model.notifications.Length; i++)
                {
                    Notification n = model.notifications[i];
                    int t = n.days * 24 * 3600;
                    if (dif >= t)
                    {
                        notif = n;
                    } 
                }

                // The chosen prize is paid only when notifServed is false, and paying it resets
                // notifLastDate to today. A wheel prize sets freeWheel, which StartGame and
                // DoWheelRoll use.
                if(notif != null && !myProfile.notifServed)
                {
                    int coins = notif.coins;
                    int gems = notif.gems;
                    bool wheel = notif.wheel;

                    myProfile.notifServed = true;
                    myProfile.notifLastDate = Utils.GetTodayUTC();

                    if(gems > 0)
                    {
                        myProfile.lastGemsWin = gems;
                        UpdateGems(gems);
                        scenesController.ShowPrizeWindowGems();
                    }

                    if(coins > 0)
                    {
                        myProfile.lastWin = coins;
                        UpdateCoins(coins);
                        scenesController.ShowPrizeWindowCoins();
                    }

                    if(wheel)
                    {
                        myProfile.freeWheel = true;
                        this.model.SaveData();
                        scenesController.ShowPrizeWindowWheel();
                    }
                }
            }
        }

        this.model.SaveData();
    }

    /// <summary>
    /// Uploads the saved profile's JSON only while no load or login is in progress, then always
    /// reschedules itself five seconds later, so one call keeps the loop going.
    /// </summary>
    public void SaveSyncData()
    {
        if (!model.isSync)
        {

            model.SaveData();
            WWWModel[] m = new WWWModel[1];
            m[0] = new WWWModel();
            m[0].data = "data";
            m[0].value = model.saveMyProfile.GetDataAsJson();
            sync.SaveData(m);
        }
        Utils.DelayCall(this, "SaveSyncData", 5);
    }

    /// <summary>
    /// Wipes all PlayerPrefs, stops game time, sets isSync so the save loop uploads nothing, and
    /// hides the UI.
    /// </summary>
    public void ClearData()
    {
        UnityEngine.PlayerPrefs.DeleteAll();
        UnityEngine.Time.timeScale = 0;
        model.isSync = true;

        UnityEngine.GameObject btnClear = this.FindInView("btnClear");
        Utils.SetVisibility(btnClear, false);
        Utils.SetVisibility(Utils.GetRoot(), false);
    }

    /// <summary>
    /// Opens moreGamesUrl, which stays unset until GetMoreGamesData has parsed the XML.
    /// </summary>
    public void DoMoreGames()
    {
        string url = model.moreGamesUrl;
        UnityEngine.Application.OpenURL(url);
    }

    public void DoDailyBonus()
    {
        Utils.Print("daily");
    }

    /// <summary>
    /// After the cover closes, the game screen is shown and the powerups panel and the after-wrong
    /// state are reset. A pending free wheel then opens on top of the game.
    /// </summary>
    public void StartGame()
    {
        scenesController.CloseCover();
		
        ShowGame();
        SendAction(Game.CLOSE_POWERUPS);
		
        SendAction(Game.CONTINUE_AFTER_WRONG);
        if (myProfile.freeWheel)
        {
            ShowWheel();
        }
    }

    public void CloseGame()
    {
        scenesController.CloseGame();
        scenesController.ShowCover();
    }

    /// <summary>
    /// Ignored in select mode, so the letter pick started by SELECT_LETTER cannot be interrupted.
    /// </summary>
    public void ShowPowerups()
    {
        if(!myProfile.selectMode)
            SendAction(Game.SHOW_POWERUPS);
    }

    public void ClosePowerups()
    {
        SendAction(Game.CLOSE_POWERUPS);
    }

    /// <summary>
    /// Only gains are doubled when isDouble is set; costs are passed as negative values and are
    /// never doubled. Example: with isDouble, +50 adds 100 and -30 takes off 30.
    /// </summary>
    public void UpdateCoins(int val)
    {
        if(myProfile.isDouble && val > 0)
        {
            val *= 2;
        }

        myProfile.coins += val;
        scenesController.UpdateProfile();
        model.SaveData();
    }

    /// <summary>
    /// Doubles gains the same way as UpdateCoins. lastGemsWin records a gain after doubling, and a
    /// spend leaves it unchanged.
    /// </summary>
    public void UpdateGems(int val)
    {
        if (myProfile.isDouble && val > 0)
        {
            val *= 2;
        }

        myProfile.gems += val;
        scenesController.UpdateProfile();
        if (val > 0)
        {
            myProfile.lastGemsWin = val;
        }
        model.SaveData();
    }

    /// <summary>
    /// A use for which IsPwLastTime returns true is free. Otherwise the cost is checked again and
    /// both the coin and gem prices are charged as negative updates.
    /// </summary>
    public void UpdatePowerupCost(string ID)
    {
        int pwPos = model.GetPowerUpById(ID);
        Powerup pw = model.powerups[pwPos];
        int coins = pw.coins;
        int gems = pw.gems;

        if (model.IsPwLastTime(ID))
            return;

        if (CkeckPowerupCostAndShopBank(ID))
        {
            UpdateCoins(-coins);
            UpdateGems(-gems);
        }
    }

    /// <summary>
    /// When the player cannot afford the powerup, it is stored in SELECTED_PW so PowerupReward can
    /// run it after a rewarded video, and the no-money window opens.
    /// </summary>
    public bool CkeckPowerupCostAndShopBank(string ID)
    {
        bool ck = model.CkeckPowerupCost(ID);
        if (!ck)
        {
            model.SELECTED_PW = ID;
            scenesController.ShowNoMoney(ID);
        }
        return ck;
    }

    /// <summary>
    /// Stores the powerup index in selPW for ConfirmPowerup. When how is true, WHEEL runs at once
    /// and other powerups open a confirm window unless IsPwLastTime returns true. When how is
    /// false, the confirm window is skipped; DoWheelRoll and WordKeyClicked use that path.
    /// </summary>
    public void ExecutePowerup(string ID, bool how = true)
    {

        myProfile.selPW = model.GetPowerUpById(ID);
        Powerup pw = model.powerups[myProfile.selPW];


        if (how)
        {
            if(ID == Powerup.WHEEL)
            {
                _ExecutePowerup(ID, true);
                return;
            }

            if (!model.IsPwLastTime(ID))
            {
                scenesController.ShowPwConfirm(pw);
                return;
            }
        }

        _ExecutePowerup(ID,how);
    }

    /// <summary>
    /// Runs the powerup stored in selPW by ExecutePowerup, after closing the confirm window.
    /// </summary>
    public void ConfirmPowerup()
    {
        string ID = model.powerups[myProfile.selPW].id;
        scenesController.ClosePwConfirm();
        _ExecutePowerup(ID);
    }

    /// <summary>
    /// Each branch checks the price, applies the effect, charges it, lowers numUse unless it is -1,
    /// counts numRealUse and saves. WHEEL and SELECT_LETTER work in two steps: with how true they
    /// only open the wheel or select mode, and the charge happens on a later call with how false.
    /// </summary>
    void _ExecutePowerup(string ID, bool how = true)
    {
        PowerupProfile pwp = myProfile.GetPowerupById(ID);

        if (ID == Powerup.REVEAL_RANDOM_LETTER)
        {
            if (CkeckPowerupCostAndShopBank(ID))
            {
                // The letter is placed in the data at once, but hidden in the view with clicks off
                // until AnimateLetter finishes its sweep and shows it.
                int rnd = RevealRandomLetter();

                SendAction(Game.HIDE_LETTER, Utils.Make1Object(rnd));
                Event.CLICK_ENABLED = false;
                AnimateLetter(rnd, 1);
                UpdatePowerupCost(ID);

                SendAction(Game.CLOSE_POWERUPS);

                if (pwp.numUse != -1)
                {
                    pwp.numUse--;
                }
                pwp.numRealUse++;

                model.SaveData();
            }
        }

        if (ID == Powerup.HIDE_LETTERS)
        {
            if (CkeckPowerupCostAndShopBank(ID))
            {
                // removeLettersAreProcent is the fraction of keys HideRandomKeys may hide.
                HideRandomKeys(model.removeLettersAreProcent);
                UpdatePowerupCost(ID);

                SendAction(Game.CLOSE_POWERUPS);

                if (pwp.numUse != -1)
                {
                    pwp.numUse--;
                }
                pwp.numRealUse++;

                model.SaveData();
            }
        }

        if (ID == Powerup.BREAK_WINDOW)
        {
            if (CkeckPowerupCostAndShopBank(ID))
            {
                BreakWindow();
                UpdatePowerupCost(ID);
                SendAction(Game.CLOSE_POWERUPS);

                if (pwp.numUse != -1)
                {
                    pwp.numUse--;
                }
                pwp.numRealUse++;

                model.SaveData();
            }
        }

        if (ID == Powerup.WHEEL)
        {
            if (CkeckPowerupCostAndShopBank(ID))
            {
                if (how)
                {
                    ShowWheel();
                }
                else
                {
                    UpdatePowerupCost(ID);
                    if (pwp.numUse != -1)
                    {
                        pwp.numUse--;
                    }
                    pwp.numRealUse++;
                }

                SendAction(Game.CLOSE_POWERUPS);

                model.SaveData();
            }
        }

        if (ID == Powerup.SHOW_DOMAIN)
        {
            if (CkeckPowerupCostAndShopBank(ID))
            {
                scenesController.ShowDomain();
                UpdatePowerupCost(ID);
                SendAction(Game.CLOSE_POWERUPS);

                if (pwp.numUse != -1)
                {
                    pwp.numUse--;
                }
                pwp.numRealUse++;

                model.SaveData();
            }
        }

        if (ID == Powerup.SELECT_LETTER)
        {
            if (CkeckPowerupCostAndShopBank(ID))
            {
                if (how)
                {
                    EnableSelectMode();
                }
                else
                {
                    UpdatePowerupCost(ID);

                    if (pwp.numUse != -1)
                    {
                        pwp.numUse--;
                    }
                    pwp.numRealUse++;

                    model.SaveData();
                }

                SendAction(Game.CLOSE_POWERUPS);
            }
        }
    }

    /// <summary>
    /// Pushes key visibility, slot letters and slot visibility to the view. Call it after any
    /// change to keys or wordKeys, because PutKeyOnWordKey and RemoveWordKey do not refresh the
    /// view.
    /// </summary>
    public void Send_KeysV_WKeys_WKeysV()
    {
        SendAction(Game.UPDATE_KEYS_VISIBILITY,Utils.Make1Object(model.GetLettersVisibiltityFromKeys(myProfile.keys)));
        SendAction(Game.UPDATE_WORD_KEYS, Utils.Make1Object(model.GetLettersFromKeys(myProfile.wordKeys)));
        SendAction(Game.UPDATE_WORD_KEYS_VISIBILITY, Utils.Make1Object(model.GetLettersVisibiltityFromKeys(myProfile.wordKeys)));
    }

    /// <summary>
    /// Puts the correct letter into slot wkPos and blocks the slot; a blocked slot is left alone.
    /// The first visible key with that letter is used. If there is none, the letter is freed from
    /// an unblocked slot and the method calls itself again. Example: for "CAT", slot 1 needs A; if
    /// the only A sits in unblocked slot 2, it goes back to the pool and the second call places it.
    /// </summary>
    public void RevealLetterOnWordPos(int wkPos)
    {
        if (myProfile.wordKeys[wkPos].blocked)
        {
            return;
        }
        string letter = myProfile.crrWord.title.Substring(wkPos, 1);
        bool placed = false;
        for (int j = 0; j < myProfile.keys.Length; j++)
        {
            if (myProfile.keys[j].visible)
            {
                if(myProfile.keys[j].letter == letter)
                {
                    if (myProfile.wordKeys[wkPos].letter != string.Empty)
                    {
                        RemoveWordKey(wkPos);
                    }
                    PutKeyOnWordKey(j, wkPos);
                    myProfile.wordKeys[wkPos].blocked = true;
                    placed = true;
                    break;
                }
            }
        }

        if (!placed)
        {
            for (int j = 0; j < myProfile.wordKeys.Length; j++)
            {
                Key wk = myProfile.wordKeys[j];
                if (!wk.blocked)
                {
                    if (wk.letter == letter)
                    {
                        RemoveWordKey(j);
                        RevealLetterOnWordPos(wkPos);
                        return;
                    }
                }
            }
            // Reached when the letter is neither free nor in an unblocked slot; nothing changes
            // and the view is not refreshed.
            return;
        }
        Send_KeysV_WKeys_WKeysV();
    }

    /// <summary>
    /// Chooses a random unblocked slot and reveals it. At least one slot must be unblocked for
    /// rndPos[0] to exist.
    /// </summary>
    public int RevealRandomLetter()
    {
        System.Collections.Generic.List<int> rndPos = new System.Collections.Generic.List<int>();
        for (int i = 0; i < myProfile.wordKeys.Length; i++)
        {
            Key k = myProfile.wordKeys[i];
            if (!k.blocked)
            {
                rndPos.Add(i);
            }
        }
        Utils.ShuffleList<int>(rndPos);
        int pos = rndPos[0];

        RevealLetterOnWordPos(pos);
        return pos;
    }

    /// <summary>
    /// Letters already placed in unblocked slots are taken back first, with their key and slot
    /// recorded. One visible key for each letter still needed is protected, and a share of the rest
    /// is hidden, in key order. Returns the number hidden, 0 when nothing is left to hide.
    /// </summary>
    public int HideRandomKeys(float proc)
    {

        System.Collections.Generic.List<int> wKeysPos = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> watchKeys = new System.Collections.Generic.List<int>();

        System.Collections.Generic.List<string> letters = new System.Collections.Generic.List<string>();
        for(int i = 0; i < myProfile.wordKeys.Length;i++)
        {
            if(!myProfile.wordKeys[i].blocked)
            {
                letters.Add(myProfile.crrWord.title.Substring(i,1));
                if (myProfile.wordKeys[i].letter != string.Empty)
                {
                    wKeysPos.Add(myProfile.wordKeys[i].comesFrom);
                    watchKeys.Add(i);
                    RemoveWordKey(i);
                }
            }
        }

        System.Collections.Generic.List<int> rndPos = new System.Collections.Generic.List<int>();
        for (int i = 0; i < myProfile.keys.Length; i++)
        {
            Key k = myProfile.keys[i];
            if (k.visible)
            {
                rndPos.Add(i);
            }
        }



        for (int i = 0; i < letters.Count; i++)
        {
            string letter = letters[i];
            for (int j = 0; j < rndPos.Count; j++)
            {
                Key k = myProfile.keys[rndPos[j]];
                if (k.visible)
                {
                    if (k.letter == letter)
                    {
                        rndPos.RemoveAt(j);
                        break;
                    }
                }
            }
        }


        // Example: 10 visible keys with 4 letters needed leave 6; with proc 0.5 three keys are
        // hidden. Math.Round rounds halves to even, so 2.5 gives 2. A single remaining key is
        // always hidden.
        double toDisable = System.Math.Round(rndPos.Count * proc);
        if(rndPos.Count == 1)
        {
            toDisable = 1;
        }

        for (int i = 0; i < toDisable; i++)
        {
            myProfile.keys[rndPos[i]].visible = false;
        }

        // Letters taken back at the start return to their original slots only if their key was not
        // hidden.
        for(int i = 0; i < wKeysPos.Count;i++)
        {
            Key kk = myProfile.keys[wKeysPos[i]];
            if(kk.visible)
            {
                PutKeyOnWordKey(wKeysPos[i], watchKeys[i]);
            }
        }

        Send_KeysV_WKeys_WKeysV();
        return System.Convert.ToInt16(toDisable);
    }

    /// <summary>
    /// Clears hasWindow and sends the new window state to the view.
    /// </summary>
    public void BreakWindow()
    {
        myProfile.hasWindow = false;
        SendAction(Game.WINDOW_STATE, Utils.Make1Object(myProfile.hasWindow));
    }

    /// <summary>
    /// Marks every unblocked slot as selectable and enters select mode, in which KeyClicked and
    /// ShowPowerups do nothing and WordKeyClicked reveals the chosen slot.
    /// </summary>
    public void EnableSelectMode()
    {
        for (int i=0; i < myProfile.wordKeys.Length;i++)
        {
            Key k = myProfile.wordKeys[i];
            if(!k.blocked)
            {
                k.select = true;
            }
        }

        SendAction(Game.CLOSE_POWERUPS);
        myProfile.selectMode = true;
        SendAction(Game.UPDATE_WORD_KEYS_SELECT_STATE, Utils.Make1Object(model.GetLettersSelectStateFromKeys(myProfile.wordKeys)));
    }

    public void ShowWheel()
    {
        scenesController.ShowWheel();
        SendAction(Wheel.CAN_START);
    }

    /// <summary>
    /// A free spin uses up freeWheel without cost; otherwise the WHEEL powerup is charged through
    /// the path with no confirm window. ROLL is sent in both cases.
    /// </summary>
    public void DoWheelRoll()
    {
        if (!myProfile.freeWheel)
        {
            ExecutePowerup(Powerup.WHEEL, false);
        }
        else
        {
            myProfile.freeWheel = false;
            model.SaveData();
        }
        SendAction(Wheel.ROLL);
    }

    /// <summary>
    /// Moves a highlight across unblocked slots, and the target slot, by rescheduling itself. Each
    /// step passes the current slot as both pos and lastPos so the next step starts after it and
    /// the view can clear the previous highlight.
    /// </summary>
    public void _AnimateLetter(int letter, int numLoops, int pos = -1, int lastPos = -1, float delay = 0.01f)
    {
        int tmpPos = -1;

        //protectie pt ultima litera...apare clipit in mijloc sau in mod aleator altundeva
        if (pos > myProfile.wordKeys.Length - 2)
        {
            pos = -1;
        }

        //protectie pt cand nu exista locuri goale
        int has_empty = 0;
        for (int k = 0; k < myProfile.wordKeys.Length; k++)
        {
            if (!myProfile.wordKeys[k].blocked) has_empty++;
        }

        // When no slot is found after pos, pos is reset to -1 and the search starts again from
        // slot 0.
        while (tmpPos == -1)
        {
            for (int i = pos + 1; i < myProfile.wordKeys.Length; i++)
            {
                Key k = myProfile.wordKeys[i];
                if (!k.blocked || i == letter)
                {
                    tmpPos = i;
                    break;
                }
            }

            pos = -1;
        }

        // The step delay grows with each call. From 0.01 it rises by 0.01 to about 0.11, by 0.02
        // to about 0.21, then to about 0.46, 0.96 and 1.46, and stays there once it is 1 or more.
        float delayMulti = 0.5f;

        if (delay <= 0.1f)
        {
            delayMulti = 0.01f;
        }
        else
        {
            delayMulti = 0.02f;
            if (delay >= 0.2f)
            {
                delayMulti = 0.25f;
            }

            if (delay >= 0.3f)
            {
                delayMulti = 0.5f;
            }

            if(delay >= 1)
            {
                delayMulti = 0;
            }
        }

        delay += delayMulti;


        Utils.PlaySound(model.sndClick);

        SendAction(Game.ANIMATE_LETTER, new object[] { tmpPos, lastPos, true });

        // Once the delay reaches 1.3 and the highlight lands on the target, the letter is shown
        // and the loop stops. If loops remain and the game is not over, another random letter
        // starts a fresh animation; otherwise clicks are enabled again.
        if (delay >= 1.3)
        {

            if (tmpPos == letter)
            {
                SendAction(Game.ANIMATE_LETTER, new object[] { tmpPos, lastPos, false });
                has_empty = 0;

                SendAction(Game.SHOW_LETTER, Utils.Make1Object(letter));
                if (numLoops > 1 && !model.gameOver)
                {
                    int newL = RevealRandomLetter();
                    SendAction(Game.HIDE_LETTER, Utils.Make1Object(newL));
                    numLoops--;
                    AnimateLetter(newL, numLoops);
                }
                else
                {
                    Event.CLICK_ENABLED = true;
                }
            }
        }

        if (has_empty > 0)
        {
            DelayCall("_AnimateLetter", delay, new object[] { letter, numLoops, tmpPos, tmpPos, delay });
        }
    }

    /// <summary>
    /// Starts the sweep from the beginning with the shortest delay.
    /// </summary>
    public void AnimateLetter(int letter, int loops)
    {
        _AnimateLetter(letter, loops, -1, -1, 0.01f);
    }

    /// <summary>
    /// Ends the wheel as if segment index 1 had won.
    /// </summary>
    public void DebugWheel()
    {
        WheelEnd(1);
    }

    /// <summary>
    /// segment is an index into wheel_segments. Each matching segment closes the wheel and applies
    /// its effect, then the wheel may close and the profile is saved.
    /// </summary>
    public void WheelEnd(int segment)
    {
        WheelSegment seg = model.wheel_segments[segment];
        model.myProfile.wheelWonSegmTitle = seg.title;
        if (seg.id == WheelSegment.REVEAL_1)
        {
            scenesController.CloseWheel();
            int rnd = RevealRandomLetter();
            SendAction(Game.HIDE_LETTER, Utils.Make1Object(rnd));
            Event.CLICK_ENABLED = false;
            AnimateLetter(rnd, 1);
        }
        // numLoops 2 makes _AnimateLetter reveal and animate a second random letter after the
        // first.
        if (seg.id == WheelSegment.REVEAL_2)
        {
            scenesController.CloseWheel();
            int rnd = RevealRandomLetter();
            Event.CLICK_ENABLED = false;
            SendAction(Game.HIDE_LETTER, Utils.Make1Object(rnd));
            AnimateLetter(rnd, 2);
        }

        // Reveals slot 0 directly, without animation.
        if (seg.id == WheelSegment.REVEAL_FIST)
        {
            scenesController.CloseWheel();
            RevealLetterOnWordPos(0);
        }

        if (seg.id == WheelSegment.DISCOVER_WORD)
        {
            scenesController.CloseWheel();
            for (int i = 0; i < myProfile.crrWord.title.Length; i++)
            {
                RevealLetterOnWordPos(i);
            }
        }

        // Hides keys until a pass hides none. Example: with proc 0.5 and 6 unneeded keys, passes
        // hide 3, 2 (round of 1.5), then 1, and the fourth pass returns 0.
        if (seg.id == WheelSegment.REMOVE_ALL_WRONG)
        {
            scenesController.CloseWheel();
            while (true)
            {
                int res = HideRandomKeys(model.removeLettersAreProcent);
                if (res == 0) break;
            }
        }

        SendAction(Wheel.CAN_CLOSE);
        model.SaveData();
    }

    /// <summary>
    /// i indexes model.powerups. The powerup runs only while uses are left or numUse is -1, and the
    /// view then gets the current numUse.
    /// </summary>
    public void PowerupClicked(int i)
    {

        string pw = model.powerups[i].id;
        PowerupProfile pwp = myProfile.GetPowerupById(pw);

        if (pwp.numUse > 0 || pwp.numUse == -1)
        {
            ExecutePowerup(pw);
            SendAction(Game.UPDATE_POWERUP, new object[] {i, pwp.numUse});
        }
    }

    public void WindowClick()
    {
        ExecutePowerup(Powerup.BREAK_WINDOW);
    }

    /// <summary>
    /// Moves a key into a slot and links them both ways through goesTo and comesFrom, then saves
    /// and checks the solution. A full but wrong board plays the WRONG action.
    /// </summary>
    public void PutKeyOnWordKey(int keyPos, int wkPos)
    {
        myProfile.keys[keyPos].visible = false;
        myProfile.keys[keyPos].goesTo = wkPos;
        myProfile.wordKeys[wkPos].letter = myProfile.keys[keyPos].letter;
        myProfile.wordKeys[wkPos].visible = true;
        myProfile.wordKeys[wkPos].comesFrom = keyPos;

        model.SaveData();
        CheckSolution();

        if(model.gameOver)
        {
            if (!model.gameOverWin)
                SendAction(Game.WRONG);
        }
    }

    /// <summary>
    /// A placed letter in an unblocked slot goes back to its key through comesFrom, and both links
    /// are reset to -1. Blocked slots and empty slots are not changed.
    /// </summary>
    public void RemoveWordKey(int wkPos)
    {
        //inaintede a disparea cheia de pe wordKey padem "verifica" ca ea se afla deja pe acea pozitie
        Key wk = myProfile.wordKeys[wkPos];
        if (!wk.blocked)
        {
            if (wk.letter != string.Empty)
            {

                int keyFrom = wk.comesFrom;
                Key kk = myProfile.keys[keyFrom];
                wk.letter = string.Empty;
                wk.visible = false;
                wk.comesFrom = -1;

                kk.visible = true;
                kk.goesTo = -1;

                model.SaveData();
            }
        }

    }

    /// <summary>
    /// Outside select mode it puts the clicked key into the first empty slot the model reports;
    /// with no empty slot nothing happens.
    /// </summary>
    public void KeyClicked(int keyPos)
    {
        if(!myProfile.selectMode)
        {
            Utils.PlaySound(model.sndLetter);
            int emptyWordKeyPos = model.GetEmptyWordKeyPos();
            if (emptyWordKeyPos > -1)
            {
                PutKeyOnWordKey(keyPos, emptyWordKeyPos);
                Send_KeysV_WKeys_WKeysV();
            }
        }
    }

    /// <summary>
    /// In select mode a click on an unblocked slot clears it and fills it with the correct letter.
    /// If no key with that letter is visible, the letter is pulled from a random other slot holding
    /// it. A random matching key is used, the slot is blocked, SELECT_LETTER is charged and select
    /// mode ends. Outside select mode the click just returns the slot's letter to the keys.
    /// </summary>
    public void WordKeyClicked(int wkPos)
    {
        if (myProfile.selectMode)
        {
            Key wk = myProfile.wordKeys[wkPos];
            if(!wk.blocked)
            {
                if (wk.letter != string.Empty)
                {
                    RemoveWordKey(wkPos);
                }
                System.Collections.Generic.List<int> pos = model.GetKeyPosByLetter(myProfile.crrWord.title.Substring(wkPos, 1));
                if (pos.Count == 0)
                {
                    System.Collections.Generic.List<int> pos2 = model.GetWordKeyPosByLetter(myProfile.crrWord.title.Substring(wkPos, 1));
                    Utils.ShuffleList<int>(pos2);

                    RemoveWordKey(pos2[0]);
                    pos = model.GetKeyPosByLetter(myProfile.crrWord.title.Substring(wkPos, 1));
                }
                Utils.ShuffleList<int>(pos);
                PutKeyOnWordKey(pos[0], wkPos);
                myProfile.wordKeys[wkPos].blocked = true;

                ExecutePowerup(Powerup.SELECT_LETTER, false);
                myProfile.selectMode = false;
                for (int i = 0; i < myProfile.wordKeys.Length; i++)
                {
                    myProfile.wordKeys[i].select = false;
                }
                SendAction(Game.UPDATE_WORD_KEYS_SELECT_STATE, Utils.Make1Object(model.GetLettersSelectStateFromKeys(myProfile.wordKeys)));
                model.SaveData();
            }
        }
        else
        {
            RemoveWordKey(wkPos);
        }
        Send_KeysV_WKeys_WKeysV();
    }

    /// <summary>
    /// At game over, clicks are disabled. A win runs EndGame after 0.1 seconds and a loss runs it
    /// at once.
    /// </summary>
    public void CheckSolution()
    {
        model.CheckSolution();
        if (model.gameOver)
        {
            Event.CLICK_ENABLED = false;
            if (model.gameOverWin)
            {
                DelayCall("EndGame", 0.1f);
            }
            else
            {
                EndGame();
            }
        }
    }

    /// <summary>
    /// On a win, the prize amounts in lastWin and lastGemsWin from GetWinPrize are paid. Each task
    /// with newCup adds gemsPerTask, and the level advances. When a trophy window appears, the end
    /// screen waits for TropheeContinue. On a loss, the game continues after 2 seconds.
    /// </summary>
    public void EndGame()
    {
        bool win = model.gameOverWin;
        bool newTask = false;
        if (win)
        {
            myProfile.numWin++;

            model.GetWinPrize();
            scenesController.UpdateProfile();
            UpdateCoins(myProfile.lastWin);
            UpdateGems(myProfile.lastGemsWin);

            for (int i = 0; i < myProfile.tasks.Length; i++)
            {
                if (myProfile.tasks[i].newCup)
                {
                    myProfile.numTasks++;
                    scenesController.UpdateProfile();
                    newTask = true;

                    UpdateGems(model.gemsPerTask);
                }
            }

            if (newTask)
            {
                Utils.PlaySound(model.sndAch);
                scenesController.ShowTropheeWin();

                for (int i = 0; i < myProfile.tasks.Length; i++)
                {
                    if (myProfile.tasks[i].newCup)
                    {
                        myProfile.tasks[i].newCup = false;
                    }
                }
            }

            model.ChangeLevel(myProfile.level + 1, true);
            model.SaveData();
            model.Reset();
        }

        if(!newTask)
        {
            ShowEndGame(win);
        }

        if (!win)
        {
            Utils.PlaySound(model.sndWrong);
            DelayCall("ContinueGame", 2);
        }
    }

    public void ShowEndGame(bool win)
    {
        if (win)
        {
            Utils.PlaySound(model.sndEndGame);
        }

        // The view receives the result, the whole profile and the double flag.
        SendAction(Game.END, new object[] { win,myProfile,myProfile.isDouble});

    }

    public void TropheeContinue()
    {
        ShowEndGame(true);
    }

    /// <summary>
    /// Enables clicks again, which CheckSolution disabled, and lets the game screen continue.
    /// </summary>
    public void ContinueGame()
    {
        Event.CLICK_ENABLED = true;
        SendAction(Game.CONTINUE);
    }

    /// <summary>
    /// Clears lastGemsWin at the start of each game and tracks the screen as "Level N" with the
    /// current level.
    /// </summary>
    public void ShowGame()
    {
        myProfile.lastGemsWin = 0;
        GoogleAnalytics.TrackScreen("Level " + myProfile.level.ToString());
        scenesController.ShowGame();
    }

    /// <summary>
    /// Buys the fixed package "c7"; IAP.CRR_ITEM remembers it so ItemBought knows what was bought.
    /// </summary>
    public void RemoveAds()
    {
        BankItem item = model.SearchPackage("c7");
        IAP.CRR_ITEM = item;
        IAP.Buy(item.android_id);
    }

    /// <summary>
    /// Applies every flag set on the bought item. Coins take precedence: an item with both coins
    /// and gems above zero grants only the coins.
    /// </summary>
    public void ItemBought()
    {
        BankItem item = IAP.CRR_ITEM;

        if (item.isDouble)
        {
            myProfile.isDouble = true;
            model.SaveData();
        }

        if (item.skip)
        {
            for (int i = 0; i < myProfile.crrWord.title.Length; i++)
            {
                RevealLetterOnWordPos(i);
            }
        }

        if (item.noads)
        {
            myProfile.removeAds = true;
            AdMob.DestroyAll();
            model.SaveData();
        }

        if (item.coins > 0)
        {
            UpdateCoins(item.coins);
        }
        else if (item.gems > 0)
        {
            UpdateGems(item.gems);
        }
    }

    /// <summary>
    /// Buys the fixed package "e2" through the same CRR_ITEM handoff.
    /// </summary>
    public void DoubleClicked()
    {
        BankItem dbl = model.SearchPackage("e2");
        IAP.CRR_ITEM = dbl;
        IAP.Buy(dbl.android_id);
    }

    public void DoBuySkipLevel()
    {
        IAP.CRR_ITEM = model.skipLevel;
        IAP.Buy(IAP.CRR_ITEM.android_id);
    }

    /// <summary>
    /// Enables clicks again, which NoCoinsRewards disabled before the video.
    /// </summary>
    public void RewardError()
    {
        Event.CLICK_ENABLED = true;
    }

    /// <summary>
    /// CRR_REWARD holds either the REWARD_PW marker set by NoCoinsRewards or a bank item id set by
    /// OnBuyItem. A bank item pays its coins, or its gems only when it has no coins.
    /// </summary>
    public void RewardCompleted()
    {
        Event.CLICK_ENABLED = true;

        if(UnityReward.CRR_REWARD == App.REWARD_PW)
        {
            model.firstTimePW = false;
            PowerupReward();
            return;
        }

        BankItem package = model.SearchPackage(UnityReward.CRR_REWARD);
        Utils.Print("REWARD " + package.id + " " + package.coins + " " + package.gems);


        if (package.coins > 0)
        {
            UpdateCoins(package.coins);
        }
        else if (package.gems > 0)
        {
            UpdateGems(package.gems);
        }
    }

    /// <summary>
    /// Disables clicks and shows a rewarded video marked as a powerup reward.
    /// </summary>
    public void NoCoinsRewards()
    {
        Event.CLICK_ENABLED = false;
        UnityReward.CRR_REWARD = App.REWARD_PW;
        UnityReward.ShowReward();
    }

    /// <summary>
    /// Pays the selected powerup's coin and gem prices, then runs it, which charges them back.
    /// Example: a 30-coin powerup adds 30, doubled when isDouble is set, and the run then deducts
    /// 30.
    /// </summary>
    public void PowerupReward()
    {
        int pwPos = model.GetPowerUpById(model.SELECTED_PW);
        Powerup pw = model.powerups[pwPos];

        if (pw.coins >= 0)
        {
            UpdateCoins(pw.coins);
        }

        if (pw.gems >= 0)
        {
            UpdateGems(pw.gems);
        }
        _ExecutePowerup(model.SELECTED_PW);
    }

    /// <summary>
    /// Checks the item's flags in order: video, share, no-ads, double, and otherwise a normal store
    /// purchase. The first flag that matches decides what happens.
    /// </summary>
    public void OnBuyItem(BankItem _item)
    {
        if(_item.isvideo)
        {
            UnityReward.CRR_REWARD = _item.id;
            UnityReward.ShowReward();
            return;
        }

        if (_item.share)
        {
            FacebookController.crrBankItem = _item;
            FacebookShare();
            return;
        }

        if (_item.noads)
        {
            RemoveAds();
            return;
        }

        if (_item.isDouble)
        {
            DoubleClicked();
            return;
        }

        IAP.CRR_ITEM = _item;
        IAP.Buy(IAP.CRR_ITEM.android_id);
    }
}
