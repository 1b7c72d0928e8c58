// The profile, the cross-promotion popup and push registration against the stub web server started in-process.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class WebTests : IDisposable
{
	readonly int port;

	public WebTests()
	{
		// A free port is found and the stub started before any game launch; WWW_HOSTS sends both
		// web host names to that stub.
		TcpListener t = new TcpListener(IPAddress.Loopback, 0);
		t.Start();
		port = ((IPEndPoint)t.LocalEndpoint).Port;
		t.Stop();
		WebServer.Start(port);
		// didDisplayAd is static, so it is cleared before each test and again afterwards.
		NetworkPopup_Variables.didDisplayAd = false;
		Environment.SetEnvironmentVariable("WWW_HOSTS", "fs2.solnozo.example=127.0.0.1:" + port + ",gamecenter.example=127.0.0.1:" + port);
	}

	public void Dispose()
	{
		WebServer.Stop();
		// The salt is static and WrongSecureCodeShowsError changes it, so it is restored here.
		WebServer.salt = "SECURE_CODE_SALT";
		NetworkPopup_Variables.didDisplayAd = false;
		Environment.SetEnvironmentVariable("WWW_HOSTS", null);
	}

	// Frames until the server's answers have arrived.
	static void Until(Func<bool> ok)
	{
		// Up to 200 rounds of a 10 ms sleep plus 0.05 seconds of engine time: about 2 seconds of
		// real time and 10 seconds of game time.
		for (int i = 0; i < 200 && !ok(); i++)
		{
			Thread.Sleep(10);
			Engine.Wait(0.05f);
		}
		Assert.True(ok());
	}

	static MenuScript Menu()
	{
		// The menu is found by its component rather than by its object name.
		return Engine.Objects().Find(o => o.GetComponent<MenuScript>() != null).GetComponent<MenuScript>();
	}

	static bool Logged(string s)
	{
		return Engine.log.Exists(l => l.Contains(s));
	}

	[Fact]
	public void ProfileGiftsAndSettingsComeBackAndStay()
	{
		// The first launch runs with the server down, giving a ticket baseline with no gifts
		// applied.
		WebServer.Stop();
		TestGame.Start();
		Until(() => Logged("User Info Error"));
		int tickets = Setting.playerTicket;
		WebServer.Start(port);
		TestGame.Restart();
		// Once the server answers, the daily gift adds 3 tickets, and after Ok the free gift adds
		// 5, for 8 in all.
		Until(() => MessageBox.messageType == MessageBoxType.OnlyOk);
		Assert.Contains(Localization.Get("DailyGift").Replace("[X]", "3"), TestGame.Run("screen"));
		Assert.Equal(tickets + 3, Setting.playerTicket);
		MessageBox.Ok();
		Assert.Contains(Localization.Get("FreeGift").Replace("[X]", "5"), TestGame.Run("screen"));
		Assert.Equal(tickets + 8, Setting.playerTicket);
		Assert.NotEqual("", Setting.playerId);
		// The id from the server is saved under PlayerId, the country comes back as US, and the
		// quit image and quit URL are loaded.
		Assert.Equal(Setting.playerId, UserPrefs.GetString("PlayerId"));
		Assert.Equal("US", Setting.country);
		Until(() => Setting.EndGameAdImage != null && Menu().quitImage.mainTexture != null);
		Assert.Equal("http://gamecenter.example/more", Setting.quitGameUrl);
		// A Google login with the name Ann saves it as PlayerName.
		TestGame.Run("send Menu GoogleLogin Ann");
		Until(() => UserPrefs.GetString("PlayerName") == "Ann");

		// server down: the saved figures stay
		string id = Setting.playerId;
		// With the server down again, the id and the ticket figure from the previous launch
		// remain.
		WebServer.Stop();
		TestGame.Restart();
		Until(() => Logged("User Info Error"));
		Assert.Equal(id, Setting.playerId);
		Assert.Equal((tickets + 8).ToString(), Menu().ticketsLabel.text);
	}

	[Fact]
	public void WrongSecureCodeShowsError()
	{
		// With a different salt, the coins label shows the Error text, no id is stored and no box
		// opens.
		WebServer.salt = "OTHER";
		TestGame.Start();
		Until(() => Menu().coinsLabel.text == Localization.Get("Error"));
		Assert.Equal("", Setting.playerId);
		Assert.Equal(MessageBoxType.None, MessageBox.messageType);
	}

	[Fact]
	public void CampaignPopupIconAndInterval()
	{
		TestGame.Start();
		GameObject box = Engine.Find("NetworkPopup/Container");
		UITexture icon = Engine.Find("NetworkIcon").GetComponent<UITexture>();
		string iconFile = Application.persistentDataPath + "/networkIcon.png";
		// The popup opens with its icon, and the icon image is saved under persistentDataPath.
		Until(() => box.activeSelf && Engine.Find("NetworkPopup/Container/Icon1").activeSelf);
		Assert.True(icon.enabled && File.Exists(iconFile));
		// The icon and banner clicks are expected to reach the stub as /click?ad=2 and to log the
		// app link.
		TestGame.Run("send NetworkPopup iconClicked 1");
		TestGame.Run("send NetworkPopup bannerClicked");
		Until(() => WebServer.requests.Contains("/click?ad=2"));
		Assert.True(Logged("http://gamecenter.example/app2"));
		TestGame.Run("send NetworkPopup closeClicked");
		TestGame.Run("wait 0.5");
		Assert.False(box.activeSelf);

		// With the flag cleared and the app relaunched, the popup waits and stays hidden; the icon
		// button still opens it.
		NetworkPopup_Variables.didDisplayAd = false;
		TestGame.Restart();
		box = Engine.Find("NetworkPopup/Container");
		Until(() => Logged("NetworkPopupShouldWait"));
		Assert.False(box.activeSelf);
		TestGame.Run("send NetworkIcon buttonClicked");
		Until(() => box.activeSelf);

		// A campaign status of false deletes the saved icon file and disables the icon.
		WebServer.campaign = "{\"status\":false}";
		NetworkPopup_Variables.didDisplayAd = false;
		TestGame.Restart();
		Until(() => !File.Exists(iconFile));
		Assert.False(Engine.Find("NetworkIcon").GetComponent<UITexture>().enabled);
	}

	[Fact]
	public void PushTokenReachesServerWithPlayer()
	{
		TestGame.Start();
		// The token is sent only after a player id exists, and the stub is expected to record the
		// id together with the token.
		Until(() => Setting.playerId != "");
		TestGame.Run("send GoogleCloudMessagingManager registrationSucceeded tok42");
		Until(() => WebServer.pushes.Contains(Setting.playerId + " tok42"));
	}
}
