// Scene 1 "Menu": the objects the menu scripts find by name or path, wired as the editor's scene has them.
// Taps go to the script's object, e.g. `send Menu BtnSingle`, `send Menu BtnGameModes @GameModes/Arcade`,
// `send Purchase BuyPack @mp100000`, `send MessageBox Ok`.
using UnityEngine;
using static SceneKit;

public static class MenuScene
{
	/// <summary>
	/// These product ids serve both as the path names and as the texts of the price labels built
	/// below.
	/// </summary>
	static readonly string[] packs = { "mp100000", "mp250000", "mp500000", "mp1000000", "mp5000000" };
	static readonly string[] tickets = { "ticket5", "ticket20", "ticket50", "ticket100" };
	/// <summary>
	/// saleProducts is indexed by SalePackage value; slot 0 is never read, because the sale loop
	/// starts at 1.
	/// </summary>
	static readonly string[] saleProducts = { "", "starterpack", "mpcheap", "ticketcheap" };

	// Also for the Game scene: the sound manager and its clips (created before the scripts that use it).
	public static SoundManager AddSoundManager()
	{
		SoundManager s = Add<SoundManager>("SoundManager");
		// GetFields lists public fields, so every public AudioClip field gets a clip named after
		// that field; wallSounds is an array rather than an AudioClip, so it is filled on its own
		// afterwards.
		foreach (System.Reflection.FieldInfo f in typeof(SoundManager).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(s, new AudioClip { name = f.Name });
		s.wallSounds = new AudioClip[] { new AudioClip { name = "wallSound0" }, new AudioClip { name = "wallSound1" }, new AudioClip { name = "wallSound2" } };
		return s;
	}

	/// <summary>
	/// Finds or makes the object and adds an Animation to it.
	/// </summary>
	static GameObject Anim(string path)
	{
		GameObject go = Obj(path);
		go.AddComponent<Animation>();
		return go;
	}

	// A window that popup_open shows and popup_close hides, by its scale, as the clips do.
	static GameObject Popup(string path)
	{
		GameObject go = Anim(path);
		Transform t = go.transform;
		// The window starts at zero scale, which Commands.Screen treats as hidden, so its labels
		// stay out of the screen listing until popup_open runs.
		t.localScale = Vector3.zero;
		// The pose actions capture t, so each one sets the scale of this window alone.
		go.animation.poses["popup_open"] = () => t.localScale = Vector3.one;
		go.animation.poses["popup_close"] = () => t.localScale = Vector3.zero;
		return go;
	}

	public static void Build()
	{
		// The sound manager and message box come first, before the menu scripts.
		AddSoundManager();
		Add<GoogleIABManager>("GoogleIABManager");
		Add<GoogleCloudMessagingManager>("GoogleCloudMessagingManager");
		MessageBoxPopup.Build();

		MenuScript m = Add<MenuScript>("Menu");
		// The UICamera goes on a root Camera object.
		m.menuCamera = Add<UICamera>("Camera");

		// 3D models: ball, stadium, the kicking player.
		m.ball = Anim("Ball");
		m.ball.AddComponent<MeshRenderer>();
		Add<ParticleSystem>("Ball/particle");
		m.stadium = Obj("Stadium");
		m.stadium.AddComponent<MeshRenderer>();
		m.container = Obj("Container");
		// Body is made before MenuPlayer gets its Animation and script; Anim then finds that same
		// MenuPlayer object.
		Add<SkinnedMeshRenderer>("MenuPlayer/Body");
		m.player = Anim("MenuPlayer");
		MenuPlayer mp = m.player.AddComponent<MenuPlayer>();
		mp.ball = m.ball;
		// The curve falls from 1 at time 0 to 0.2 at time 1 and to 0 at time 1.5.
		mp.curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.2f), new Keyframe(1.5f, 0));

		// Player panel and header.
		m.playerMenu = Obj("Player");
		m.playerName = Label("Player/Name");
		m.playerRankNo = Label("Player/RankNo");
		m.playerRank = Sprite("Player/Rank", "rank");
		m.playerRank.gameObject.AddComponent<ParticleSystem>();
		m.playerRankBar = Sprite("Player/RankBar", "xpbar");
		m.playerPhotoTexture = Add<UITexture>("Player/Photo");
		m.playerPhoto = new Material((Shader)null);
		m.header = Obj("Header");
		m.coinsLabel = Label("Header/Coins");
		m.ticketsLabel = Label("Header/Tickets");
		m.infoWaiting = Label("Header/InfoWaiting", "...").gameObject;
		m.backButton = Label("Back", "Back").gameObject;
		m.background = Obj("Background");

		// Pages.
		m.homePage = Obj("Home");
		foreach (string b in new string[] { "BtnSingle", "BtnMulti", "BtnTournament", "BtnAchievement", "BtnSetting", "BtnGetCoins", "btnBonus" })
			Label("Home/" + b, b.Substring(3));
		// The ticket count label sits under btnBonus.
		m.bonusTickeLabel = Label("Home/btnBonus/Tickets");
		m.gameModes = Obj("GameModes");
		foreach (string mode in new string[] { "Arcade", "TimeAttack", "NotMiss", "Challange", "Dribbling", "Practice" })
			Label("GameModes/" + mode, Localization.Get(mode));
		// Only Dribbling and Practice get a lock and a buy sprite.
		foreach (string mode in new string[] { "Dribbling", "Practice" })
		{
			Sprite("GameModes/" + mode + "/Lock", "lock");
			Sprite("GameModes/" + mode + "/Sprite", "buy");
		}
		m.missions = Popup("Missions");
		m.achievementScript = m.missions.AddComponent<Achievement>();
		// Grid cells are 100 high.
		Add<UIGrid>("Missions/Scroll View/UIGrid").cellHeight = 100;
		Add<ParticleSystem>("Missions/Scroll View/particle");
		// Five mission items, each with title, text, xp and mp labels, a cup and three buttons,
		// all made under the item by relative path.
		for (int i = 1; i <= 5; i++)
		{
			GameObject item = Obj("Missions/Scroll View/UIGrid/Item-" + i);
			foreach (string part in new string[] { "title", "text", "xp", "mp" })
				Label(part, "", item);
			Sprite("cup", "cup", item);
			Label("button-play", "Play", item);
			Label("button-skip", "Skip", item);
			Label("button-reward", "Reward", item);
		}
		// This also makes the root Footer object, which MenuFooter is added to further down.
		m.cupsNew = Obj("Footer/BtnAchievement/CupsNew");
		Label("Label", "", m.cupsNew);
		m.settingPage = Popup("Settings");
		m.musicButton = Obj("Settings/Music");
		m.soundButton = Obj("Settings/Sound");
		foreach (string b in new string[] { "Music", "Sound" })
		{
			Label("Settings/" + b + "/On", b + " on");
			Label("Settings/" + b + "/Off", b + " off");
		}
		m.languageList = Add<UIPopupList>("Settings/Language");
		// The language list holds one entry.
		m.languageList.items.Add("English");
		m.fbConnect = Label("Settings/Login");
		Label("Settings/BtnReset", "Reset");
		m.storePage = Obj("Store");
		m.storeScript = m.storePage.AddComponent<StoreScript>();
		m.storeScript.menuScript = m;
		m.gameModeLabel = Label("Store/Mode");
		Add<ScrollViewScale>("Store/Scroll View");
		for (int i = 0; i < 3; i++)
			Add<UIDragDropItem>("Store/Scroll View/Item" + i).transform.localPosition = new Vector3(570 * i, 0, 0);
		// storeButtons is the StoreButtons object, the parent of BtnPlay.
		m.storeButtons = Label("StoreButtons/BtnPlay", "Play").transform.parent.gameObject;
		m.toplistPage = Obj("TopList");
		m.toplistScript = m.toplistPage.AddComponent<TopListScript>();
		m.loading = Obj("Loading");
		// A fill of 0 makes Screen list this sprite as "[bar fill 0.00]" while Loading is active.
		Sprite("Loading/Foreground", "bar").fillAmount = 0;
		m.menuFooter = Add<MenuFooter>("Footer");
		m.menuFooter.rateGift = Sprite("Footer/Rate/Gift", "gift").gameObject;
		m.login = Popup("Login");
		Sprite("Login/Popup/facebook-button/Sprite", "bonus");
		Sprite("Login/Popup/google-button/Sprite", "bonus");
		m.quitScreen = Add<QuitScreen>("QuitScreen");
		m.quitImage = Add<UITexture>("QuitScreen/Image");

		// Shop dialog, its prices and the sale packages.
		PurchaseScript p = Popup("Purchase").AddComponent<PurchaseScript>();
		p.menuScript = m;
		p.storeScript = m.storeScript;
		p.title = Label("Purchase/Title");
		p.buyList = Obj("Purchase/BuyList");
		p.freeList = Label("Purchase/FreeList/ButtonFree", "Free coins").transform.parent.gameObject;
		p.beepSound = new AudioClip { name = "beep" };
		m.purchaseScript = p;
		// Collects every price label in order: five packs, four tickets, ballcheap and three sale
		// products, thirteen in all, each showing its own product id.
		System.Collections.Generic.List<UILabel> prices = new System.Collections.Generic.List<UILabel>();
		foreach (string id in packs)
			prices.Add(Label("Purchase/BuyList/" + id, id));
		m.ticketScript = Popup("Ticket").AddComponent<TicketWidow>();
		foreach (string id in tickets)
			prices.Add(Label("Ticket/Popup/" + id, id));
		m.salesWindowScript = Popup("SalesWindow").AddComponent<SalesWindow>();
		Sprite("SalesWindow/Popup/bar", "bar");
		prices.Add(Label("SalesWindow/Popup/ballcheap", "ballcheap"));
		Sales sales = Sprite("ButtonSale", "sale").gameObject.AddComponent<Sales>();
		sales.gameObject.AddComponent<BoxCollider>();
		sales.packageColors = new Color[] { Color.white, Color.yellow, Color.green, Color.cyan };
		sales.packageObjects = new GameObject[4];
		sales.packagePopups = new GameObject[4];
		// Starting at 1 leaves slot 0 of packageObjects and packagePopups null; slots 1 to 3 take
		// the SalePackage names.
		for (int i = 1; i < 4; i++)
		{
			string n = ((SalePackage)i).ToString();
			sales.packageObjects[i] = Obj("ButtonSale/" + n);
			Label("time-label", "", sales.packageObjects[i]);
			sales.packagePopups[i] = Obj("SalesWindow/" + n);
			Label("time-label", "", sales.packagePopups[i]);
			prices.Add(Label(saleProducts[i], saleProducts[i], sales.packagePopups[i]));
			// The button and the popup of each package both start hidden.
			sales.packageObjects[i].SetActive(false);
			sales.packagePopups[i].SetActive(false);
		}
		Add<PriceUpdater>("PriceUpdater").labels = prices.ToArray();

		// Ticket panel (no tickets left), reward popups.
		TicketPopupManager t = Add<TicketPopupManager>("TicketPopupManager");
		t.TopTickets = m.ticketsLabel;
		t.MiniTickets = m.bonusTickeLabel;
		t.ticketpanel = Obj("TicketPanel");
		Label("TicketPanel/BuyOnclick", "Buy tickets");
		Label("TicketPanel/FreeticketOnclick", "Free ticket");
		t.ticketpanel.SetActive(false);
		t.Ticketpopup = Label("TicketPopup", "+1").gameObject;
		t.Ticketpopup.AddComponent<DelaySetFalse>();
		t.Ticketpopup.SetActive(false);
		RewardPopupManager r = Add<RewardPopupManager>("RewardPopup");
		r.popuppanel = Obj("RewardPopup/Panel");
		// The panel scales up from zero over 0.3 seconds.
		TweenScale pop = r.popuppanel.AddComponent<TweenScale>();
		pop.from = Vector3.zero;
		pop.duration = 0.3f;
		r.popuppanel.AddComponent<TweenAutoPlay>();
		r.coinstext = Label("RewardPopup/Panel/Text");
		r.Product = Sprite("RewardPopup/Panel/Product");
		r.popuppanel.SetActive(false);
		r.VideoFailed = Label("RewardPopup/VideoFailed", "Video failed").gameObject;
		r.VideoFailed.AddComponent<DelaySetFalse>();
		r.VideoFailed.SetActive(false);

		// Replays list (shown by `send Replays Show`).
		ReplaysScript rs = Add<ReplaysScript>("Replays");
		rs.menuScript = m;
		rs.arenaObj = Obj("Replays/Arena");
		rs.listCam = Obj("Replays/Camera");
		rs.listObj = Obj("Replays/List");
		rs.listOffset = Obj("Replays/List/Offset");
		rs.listItem = Label("Replays/List/Offset/Item/Text").transform.parent.gameObject;
		rs.deleteButton = Label("Replays/List/BtnDelete", "Delete all").gameObject;
		rs.emptyLabel = Label("Replays/List/Empty", "No replays").gameObject;
		// The item template is hidden, and Hide is called directly on the component while the
		// scene is being built.
		rs.listItem.SetActive(false);
		rs.Hide();

		// These run after the menu fields they use, such as gameModes, have been set.
		MultiPlayerPrefab.AddMenuObjects(m);
		NetworkPopupScene.AddToMenu();
	}
}
