// The game outside the stage puzzles (settings, title, menus, sharing, hint, collection,
// toolbars, small scripts), played through the Player's Play class.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenusTests
{
	const string Package = "com.example.otherapp", ReviewUrl = "http://review.example/app";
	const string Intent = "https://twitter.com/intent/tweet?&text=";

	/// <summary>
	/// GetTempFileName creates the file, so it is deleted to leave a unique path with no prefs file
	/// at it yet.
	/// </summary>
	static string NewFile() { string f = Path.GetTempFileName(); File.Delete(f); return f; }
	static AdManager Ad { get { return Helpers.Obj("Ad").GetComponent<AdManager>(); } }
	/// <summary>
	/// The most recent URL opened, or null when nothing has been opened.
	/// </summary>
	static string Opened { get { return Engine.OpenedUrls.LastOrDefault(); } }
	static int PostsTo(string path) { return GameServer.Posts.Count(p => p.path == path); }
	/// <summary>
	/// Last picks the most recently created web view of that name, and throws when there is none.
	/// </summary>
	static WebViewObject Hint { get { return Engine.Objects.Last(o => o.name == "webViewObjectMenu").GetComponent<WebViewObject>(); } }

	// LoadXml: the title's LoadingXml stores the server's settings, each with its reader's type.
	[Fact]
	public void TitleLoadsTheSettingsIntoPlayerPrefs()
	{
		new Play("Title", 1, NewFile());
		// The settings are fetched exactly once while the title loads.
		Assert.Equal(1, PostsTo("/jinan/setting.xml"));
		Assert.Equal("adon", PlayerPrefs.GetString("adEnable"));
		Assert.Equal(3, PlayerPrefs.GetInt("actadRate"));
		Assert.Equal(Package, PlayerPrefs.GetString("actadPackage"));
		Assert.Equal(ReviewUrl, PlayerPrefs.GetString("reviewurl"));
		Assert.Equal("http://share.example/app", PlayerPrefs.GetString("lineurl"));
		// The default of -1 tells a stored 0 apart from a missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("toolpos", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("cursorpos", -1));
		Assert.Equal(1f, PlayerPrefs.GetFloat("WebDpiRatio"));
		Assert.Equal("101", PlayerPrefs.GetString("version"));
	}

	// Title: first-start keys and post, music, the act-ad and the review alert by their draws,
	// the title sprites moving. Collection draws nothing, so its HomeMove starts Title as fresh.
	[Theory]
	[InlineData(35, false, true, true)]
	[InlineData(35, true, false, true)]
	[InlineData(1, false, false, false)]
	public void FirstStartKeysActAdAndReviewAlert(int seed, bool installed, bool actAd, bool alert)
	{
		string file = NewFile();
		Play play = new Play("Collection", seed, file);
		// The package is added before the tap that loads Title, so Title's install check already
		// sees it. With seed 35 the act-ad shows only when the package is not installed.
		if (installed) InstallCheckPlugin.Installed.Add(Package);
		play.Run("tap btn_home");
		int hash = PlayerPrefs.GetInt("myHash");
		Assert.Equal(0, PlayerPrefs.GetInt("MyScore", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("os"));
		// The hash is a nine-digit number.
		Assert.InRange(hash, 111111111, 999999999);
		Assert.Contains(GameServer.Posts, p => p.path == "/jinan/clear_update.php" && p.fields["myHash"] == hash.ToString() && p.fields["MyScore"] == "0");
		Assert.Equal("タイトル_ループ", AudioController.Music);
		Assert.Equal(actAd, Helpers.Obj("AdView").GetComponent<ActAdView>().Displayed);
		Assert.Equal(actAd, Play.Shown(Helpers.Obj("AdWindowBg")));
		Assert.Equal(alert ? 1 : 0, NativeAlertObject.Shown.Count);

		Transform[] man = { Helpers.Obj("title_man1").transform, Helpers.Obj("title_man2").transform, Helpers.Obj("title_man3").transform };
		// Three rounds of 0.3 s each must change the angle, the height and the scale, so the
		// sprites keep moving rather than stepping once.
		for (int i = 0; i < 3; i++)
		{
			float a = man[0].eulerAngles.z, y = man[1].position.y, s = man[2].localScale.x;
			play.Run("wait 0.3");
			Assert.NotEqual(a, man[0].eulerAngles.z);
			Assert.NotEqual(y, man[1].position.y);
			Assert.NotEqual(s, man[2].localScale.x);
		}
		// A second start on the same file with another seed keeps the hash, so the first-start
		// keys are written only once.
		new Play("Title", seed + 1, file);
		Assert.Equal(hash, PlayerPrefs.GetInt("myHash"));
	}

	// UiManager in Title: tweet at once, LINE, review and report, pictures, MoreApp, start.
	[Fact]
	public void TitleButtons()
	{
		// MyScore 3 is the stage number that appears in the tweet text.
		string file = Helpers.Prefs(("MyScore", 3), ("myHash", 123456789), ("os", 1));
		PlayerPrefs.SetString("adEnable", "adoff");
		Play play = new Play("Title", 1, file).Run("tap btn_twitter");
		Assert.False(Helpers.Obj("MoreApp").activeSelf);
		// The title's tweet posts with com 1; the Ending's TwitterBtn posts to the prison path
		// with com 0.
		Assert.Contains(GameServer.Posts, p => p.path == "/jinan/twitter/str_a.php" && p.fields["com"] == "1" && p.fields["point"] == "3");
		Assert.Equal(Intent + WWW.EscapeURL("ステージ3まで脱出したにゃん！"), Opened);
		play.Run("tap btn_line");
		Assert.StartsWith("http://line.me/R/msg/text/?", Opened);
		Assert.EndsWith(WWW.EscapeURL("http://share.example/app"), Opened);
		play.Run("tap Review");
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
		Assert.Equal(ReviewUrl, Opened);
		play.Run("tap Report");
		// Only the subject is escaped; the version suffix is appended as it is.
		Assert.Equal("mailto:support@game-support.example?subject=" + WWW.EscapeURL("ジナンより") + "ver101", Opened);
		play.Run("tap btn_picture\ntap Card2");
		Assert.True(Play.Shown(Helpers.Obj("PictureUp2")));
		play.Run("tap PictureBack");
		Assert.False(Helpers.Obj("PictureUp2").activeSelf);
		play.Run("tap MoviePopUpCloseBtn");
		Assert.False(Helpers.Obj("MoviePopUpBg").activeSelf);
		play.Run("tap btn_start");
		Assert.Equal("Opening", Application.loadedLevelName);
	}

	// UiManager in a stage: the tweet popup, LINE, home; the Ending's review popup.
	[Fact]
	public void StageMenuTweetPopUpAndEndingReview()
	{
		// In a stage the tweet goes through a popup first, so nothing is opened until tweet_btn is
		// tapped.
		Play play = new Play("st1", 1, Helpers.Prefs(("MyScore", 5))).Run("tap BtnMenu\ntap btn_twitter");
		Assert.True(Play.Shown(Helpers.Obj("TweetpopUp")));
		Assert.Empty(Engine.OpenedUrls);
		play.Run("tap tweet_btn");
		Assert.Equal(Intent + WWW.EscapeURL("ステージ5まで脱出したにゃん！"), Opened);
		float t = Engine.Now;
		play.Run("tap tweet_close_btn");
		// Closing takes about 0.3 s, and the button's collider is enabled again afterwards.
		Assert.InRange(Engine.Now - t, 0.27f, 0.35f);
		Assert.False(Helpers.Obj("TweetpopUp").activeSelf);
		Assert.True(Helpers.Obj("tweet_close_btn").collider.enabled);
		play.Run("tap btn_line\ntap btn_home");
		// Index 1, because the tweet's URL is entry 0.
		Assert.StartsWith("http://line.me/", Engine.OpenedUrls[1]);
		Assert.Equal("Title", Application.loadedLevelName);

		play = new Play("Ending", 1, NewFile()).Run("tap PopUpReview");
		Assert.Equal(ReviewUrl, Opened);
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
		Assert.False(Helpers.Obj("ReviewPopUp").activeSelf);
		play.Run("tap btn_home");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	// Hint without ads: the web view loads the stage's hint with the review status and is shown
	// and hidden; after a review (ads on), coming back from a pause reloads it once.
	[Fact]
	public void HintShowsAndHidesAndReloadsOnceAfterAReview()
	{
		Play play = new Play("st1", 1, Helpers.Prefs(("myHash", 123456789), ("os", 1))).Run("tap BtnMenu\ntap btn_hint");
		// review= stays empty while no review answer is stored.
		Assert.Equal("http://game-backend.example/jinan/hint_android.php?os=1&aid=YOUR_APP_ID&stage=1&review=", Hint.Url);
		Assert.Contains(GameServer.Posts, p => p.path == "/jinan/hint_update.php" && p.fields["myHash"] == "123456789");
		Assert.True(Hint.Visible);
		Assert.True(Play.Shown(Helpers.Obj("HintCloseBtn")));
		play.Run("tap HintCloseBtn");
		Assert.False(Hint.Visible);
		Assert.False(Play.Shown(Helpers.Obj("HintCloseBtn")));

		string file = Helpers.Prefs();
		PlayerPrefs.SetString("adEnable", "adon");
		// pop1_btn_2 followed by pop2_btn_1 is the ReviewOK branch. The following pause and resume
		// reloads the hint with that answer.
		play = new Play("st1", 1, file).Run("tap BtnMenu\ntap btn_hint\ntap pop1_btn_2\ntap pop2_btn_1\npause\nresume");
		Assert.EndsWith("stage=1&review=ReviewOK", Hint.Url);
		Assert.Equal("OK", PlayerPrefs.GetString("AnswerView"));
		// After a second pause and resume the count is still 2, so the reload runs only once.
		play.Run("pause\nresume");
		Assert.Equal(2, PostsTo("/jinan/hint_update.php"));
	}

	// Collection's medals, detail and paging; StageSelect's paging and loads.
	[Fact]
	public void CollectionMedalsAndStageSelectPages()
	{
		string file = Helpers.Prefs(("StageNo1", 1), ("StageNo2", 2), ("StageNo3", 3), ("StageNo4", 4), ("StageNo5", 5), ("StageNo10", 10), ("StageNo11", 11));
		Play play = new Play("Title", 1, file).Run("tap btn_medal");
		Assert.Equal("Collection", Application.loadedLevelName);
		// Medals 1 to 5, 10 and 11 match the seven stored clears out of thirty.
		for (int n = 1; n <= 30; n++) Assert.Equal(n <= 5 || n == 10 || n == 11, Helpers.Obj("ClearMedal" + n).renderer.enabled);
		// With these seven clears only the first two of the six medals are active.
		for (int n = 1; n <= 6; n++) Assert.Equal(n <= 2, Helpers.Obj("TenteiMedal" + n).activeSelf);
		play.Run("tap TenteiMedal2");
		Assert.True(Helpers.Obj("MedalUp").activeSelf);
		Assert.Equal(new[] { "medal2_font_2", "medal2_2", "medal2_jinan_2", "medal2_title_2", "medal2_serifu_2" },
			new[] { "MedalUpFont", "GetMedalUp", "JinanUp", "MedalUpTitle", "JinanSerifu" }.Select(Helpers.SpriteOf));
		// A tap on MedalUp closes it. Two right taps reach page 3, the last, where the right arrow
		// hides and a further tap is refused.
		play.Run("tap MedalUp\ntap btn_right\ntap btn_right");
		Assert.False(Helpers.Obj("MedalUp").activeSelf);
		Assert.True(Helpers.Obj("MedalSet3").activeSelf && !Helpers.Obj("btn_right").activeSelf);
		Assert.False(play.Do("tap btn_right"));
		play.Run("tap btn_left");
		Assert.True(Helpers.Obj("MedalSet2").activeSelf && !Helpers.Obj("MedalSet3").activeSelf && Helpers.Obj("btn_right").activeSelf);
		play.Run("tap btn_home");
		Assert.Equal("Title", Application.loadedLevelName);

		// Stage select also has three pages. stage12 is on page 2 and is open because stage 11 is
		// cleared.
		play = new Play("StageSelect", 1, file).Run("tap btn_right\ntap btn_right");
		Assert.True(Helpers.Obj("StageSet3").activeSelf && !Helpers.Obj("btn_right").activeSelf);
		play.Run("tap btn_left\ntap stage12");
		Assert.Equal("st12", Application.loadedLevelName);
		new Play("StageSelect", 1, file).Run("tap btn_home");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	// The toolbars follow the screen and the toolpos / cursorpos / WebDpiRatio settings.
	[Fact]
	public void ToolbarsArePlacedFromTheScreenAndSettings()
	{
		string file = Helpers.Prefs(("toolpos", 20), ("cursorpos", 5));
		PlayerPrefs.SetFloat("WebDpiRatio", 1.5f);
		new Play("StageSelect", 1, file);
		Assert.Equal(new Vector3(320, 0, 0), Helpers.Obj("FooterBannerBase").transform.position);
		Assert.Equal(170f, Helpers.Obj("BottomToolbar").transform.position.y);
		Assert.Equal(new Vector3(320, 960, -1), Helpers.Obj("TopToolbar").transform.position);
		new Play("st1", 1, file);
		// In st1 each anchor's pixel offset and its position agree.
		Assert.Equal(120f, Helpers.Obj("BottomToolbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
		Assert.Equal(105f, Helpers.Obj("BottomCursorbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
		Assert.Equal(120f, Helpers.Obj("BottomToolbarAnchor").transform.position.y);
		Assert.Equal(105f, Helpers.Obj("BottomCursorbarAnchor").transform.position.y);
		Assert.Equal(new Vector3(320, 0, 0), Helpers.Obj("FooterBannerBase").transform.position);
	}

	// TwitterBtn, Test (screenshot), StartBtn and DestroyMyself.
	[Fact]
	public void SmallScripts()
	{
		// The old screenshot is deleted first, so only a freshly written file can pass.
		string shot = Application.dataPath + "/screenshotz.png";
		File.Delete(shot);
		new Play("Ending", 1, Helpers.Prefs(("MyScore", 30))).Run("tap TwitterBtn\ntap btn_screenshot");
		// This is the prison path with com 0, unlike the title's jinan path with com 1.
		Assert.Contains(GameServer.Posts, p => p.path == "/prison/twitter/str_a.php" && p.fields["com"] == "0" && p.fields["point"] == "30");
		Assert.Equal(Intent + WWW.EscapeURL("ステージ30まで脱出したにゃん！"), Opened);
		// 0x89 is the first byte of the PNG signature.
		Assert.Equal(0x89, File.ReadAllBytes(shot)[0]);
		Play play = new Play("Title", 1, NewFile()).Run("tap btn_start");
		float t = Engine.Now;
		play.Run("tap StartBtn");
		Assert.Equal("1st", Application.loadedLevelName);
		// StartBtn waits about a second before it loads the level.
		Assert.InRange(Engine.Now - t, 0.99f, 1.1f);
		play.Run("tap stage1");
		Assert.Equal("st1", Application.loadedLevelName);
		new Play("Title", 1, NewFile());
		// By the time Title has started, DestroyMyself has removed itself from the logo.
		Assert.Null(Helpers.Obj("title_logo").GetComponent<DestroyMyself>());
	}

	// StageSave keeps the highest MyScore and posts the clear only when myHash is set.
	[Theory]
	[InlineData(8, true, 8)]
	[InlineData(0, false, 1)]
	public void StageSaveKeepsTheHighestScore(int before, bool hash, int after)
	{
		// Without myHash the file is fresh, MyScore goes from absent to 1, and no clear is posted.
		string file = hash ? Helpers.Prefs(("MyScore", before), ("myHash", 123456789)) : NewFile();
		new Play("st1", 1, file).Run(Stage1Tests.Win + "\ntap Clear");
		Assert.Equal(after, PlayerPrefs.GetInt("MyScore"));
		Assert.Equal(hash ? 1 : 0, GameServer.Posts.Count(p => p.path == "/jinan/clear_update.php" && p.fields["clearstage"] == "1"));
	}

	// The joint screen's buttons: SceneMove's codes 1 (retry), 2 (next), 3 (ending), and select.
	[Theory]
	[InlineData("st1", "btn_retry", "st1")]
	[InlineData("st1", "btn_next", "st2")]
	[InlineData("st30", "btn_next", "Ending")]
	[InlineData("st1", "btn_select", "StageSelect")]
	public void JointButtonsMoveTheScene(string stage, string button, string level)
	{
		Play play = new Play(stage, 1, NewFile());
		// JointStage is switched on directly, so its buttons are reached without winning the
		// stage.
		Helpers.Obj("JointStage").SetActive(true);
		int loads = Engine.Loads;
		play.Run("tap " + button);
		Assert.Equal(level, Application.loadedLevelName);
		// Each button loads exactly one scene.
		Assert.Equal(loads + 1, Engine.Loads);
	}

	// UiManager's AdHide and AdShow act only when adEnable is adon.
	[Theory]
	[InlineData("adon")]
	[InlineData("adoff")]
	public void HintButtonsChangeAdsOnlyWhenAdsAreOn(string adEnable)
	{
		string file = Helpers.Prefs();
		PlayerPrefs.SetString("adEnable", adEnable);
		// NoReviw is one of the answers the review chain stores; it is spelled here as the game
		// stores it.
		PlayerPrefs.SetString("AnswerReview", "NoReviw");
		Play play = new Play("st1", 1, file).Run("tap BtnMenu");
		Assert.Contains("BigBanner", Ad.Shown);
		play.Run("tap btn_hint");
		// With ads on the hint hides BigBanner; with ads off the banner stays.
		Assert.Equal(adEnable == "adoff", Ad.Shown.Contains("BigBanner"));
		play.Run("tap HintCloseBtn");
		Assert.Contains("BigBanner", Ad.Shown);
	}

	// The hint's review popup chain (ads on, no review answered yet): each branch's end.
	[Theory]
	[InlineData("pop1_btn_1", "", true, false)]
	[InlineData("pop1_btn_2\ntap pop2_btn_1", "ReviewOK", false, false)]
	[InlineData("pop1_btn_2\ntap pop2_btn_3\ntap pop3_btn_2", "ReviewOK", false, false)]
	[InlineData("pop1_btn_2\ntap pop2_btn_3\ntap pop3_btn_1", "NoReviw", false, false)]
	[InlineData("pop1_btn_2\ntap pop2_btn_2", "", true, true)]
	[InlineData("pop1_btn_2\ntap pop2_btn_3\ntap pop3_btn_3", "", true, true)]
	[InlineData("btn_hrp_close", "", true, false)]
	public void ReviewPopUpChain(string taps, string answer, bool menuOpen, bool pop1Shown)
	{
		string file = Helpers.Prefs();
		PlayerPrefs.SetString("adEnable", "adon");
		PlayerPrefs.SetString("reviewurl", ReviewUrl);
		Play play = new Play("st1", 1, file).Run("tap BtnMenu\ntap btn_hint");
		Assert.True(Play.Shown(Helpers.Obj("pop1")));
		Assert.False(Hint.Visible);
		// Only the first tap gets its prefix here; the later taps in the data already carry "tap".
		play.Run("tap " + taps);
		Assert.Equal(answer, PlayerPrefs.GetString("AnswerReview"));
		Assert.Equal(menuOpen, Helpers.Obj("Menu").activeSelf);
		Assert.Equal(pop1Shown, Play.Shown(Helpers.Obj("pop1")));
		Assert.Equal(answer == "ReviewOK", Engine.OpenedUrls.Contains(ReviewUrl));
		// Only pop1_btn_1 shows the hint straight away.
		Assert.Equal(taps == "pop1_btn_1", Hint.Visible);
		if (taps == "pop1_btn_1") play.Run("tap HintCloseBtn");
		if (taps == "btn_hrp_close" || taps == "pop1_btn_1") Assert.Contains("BigBanner", Ad.Shown);
	}

	// Closing the menu brings back the banner shown before it opened: the room's, or a close-up's,
	// whose arrows stay hidden.
	[Theory]
	[InlineData("", "Banner", "Banner2", true)]
	[InlineData("tap BtnLeft\ntap BagSSClose", "Banner2", "Banner", false)]
	public void MenuCloseKeepsTheViewsBanner(string view, string shown, string hidden, bool arrows)
	{
		// An empty view leaves a leading blank command before the menu taps.
		new Play("st1", 1, NewFile()).Run(view + "\ntap BtnMenu\ntap btn_close");
		Assert.Contains(shown, Ad.Shown);
		Assert.DoesNotContain(hidden, Ad.Shown);
		Assert.Equal(arrows, Play.Shown(Helpers.Obj("BtnRight")));
	}
}
