using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneFlowTests : GameTest {
	static string Level { get { return Application.loadedLevelName; } }

	// First run: Splash holds a second, then Loading loads the tutorial; later runs go to the menu; Loading alone falls back to it.
	[Theory]
	[InlineData("Splash", false, "Tutorial")]
	[InlineData("Splash", true, "MainMenu")]
	[InlineData("Loading", true, "MainMenu")]
	public void SplashLeadsThroughLoadingToTheTutorialOnlyOnTheFirstRun(string start, bool played, string next) {
		if (played) {
			PlayerPrefs.SetInt("Tutorial", 1);
		}
		AdController.ShowBanner();
		Host.LoadLevel(start);
		if (start == "Splash") {
			Run(0.9f);
			Assert.Equal("Splash", Level);
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		}
		Assert.True(Scenes.RunUntil(() => Level == "Loading", 0.2f));
		LoadingScene loading = Object.FindObjectOfType<LoadingScene>();
		List<int> percents = new List<int>();
		float angle = 360;
		Assert.True(Scenes.RunUntil(() => {
			if (Level != "Loading") {
				return true;
			}
			if (loading.completion.text != "") {
				int percent = int.Parse(loading.completion.text.Trim(' ', '%'));
				percents.Add(percent);
				Assert.Equal(32 * percent / 100f, loading.completionBar.transform.localScale.x, 1);
				float z = loading.ajaxLoading.localEulerAngles.z;
				Assert.True(percent == 0 || z < angle);
				angle = percent == 0 ? 360 : z;
				Assert.EndsWith("->" + next, loading.completionCena.text);
				Assert.False(AdController.bannerShown);
				Assert.True(AudioListener.pause);
				Assert.Equal(1f, GameObject.Find("ScreenFade").GetComponent<ScreenFader>().alpha);
			}
			return false;
		}, 1));
		Assert.Equal(new[] { 0, 30, 60 }, percents);
		Assert.Equal(next, Level);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
	}

	// The flight HUD: the tip typed a letter each 0.1 s after 3 s, erased 10 s later, on the first ten starts only;
	// the mission tip hidden for secondsOff, then scrolled off the left edge showMessageCount times.
	[Theory]
	[InlineData(0, true)]
	[InlineData(9, true)]
	[InlineData(10, false)]
	public void FlightTipsTypeOnTheFirstStartsAndScrollTheMissionTip(int starts, bool typed) {
		PlayerPrefs.SetInt("LABEL_WRITE", starts);
		LoadFlight(AircraftInfo.C172, 1, 1);
		UILabel tip = GameObject.Find("LabelTip").GetComponent<UILabel>();
		string text = GameObject.Find("LabelTip").GetComponent<TipWheaterController>().toWrite;
		MissionTip missionTip = Object.FindObjectOfType<MissionTip>();
		missionTip.secondsOff = 2;
		missionTip.speed = 1;
		missionTip.showMessageCount = 2;
		Transform scroll = missionTip.text.transform;
		Host.Step();
		Assert.Equal(typed ? starts + 1 : starts, PlayerPrefs.GetInt("LABEL_WRITE"));

		Assert.True(Scenes.RunUntil(() => Shown("MissionTipText") && Shown("MissionTipBar"), 3));
		Assert.InRange(Time.time, 2, 2.05f);
		float width = 10 * 16 / 9f;
		Assert.Equal(width, missionTip.tipBar.transform.localScale.x, 2);
		Assert.Equal(width / 2, scroll.localPosition.x, 1);
		float endX = -width / 2 - scroll.GetComponent<Renderer>().bounds.size.x, lowest = 0;
		int passes = 0;
		for (float x = scroll.localPosition.x; Shown("MissionTipText"); x = scroll.localPosition.x) {
			Host.Step();
			lowest = Mathf.Min(lowest, scroll.localPosition.x);
			passes += scroll.localPosition.x > x ? 1 : 0;
		}
		Assert.Equal(2, passes);
		Assert.InRange(lowest, endX - 0.01f, endX + 1);

		// Letters come at 3.02 s + 0.1 s each; the last stays 10 s.
		int half = text.Length / 2;
		Run(3.07f + 0.1f * (half - 1) - Time.time);
		Assert.Equal(typed ? text.Substring(0, half) : "", tip.text);
		Assert.False(Shown("MissionTipText"));
		Assert.True(Scenes.RunUntil(() => Shown("MissionTipText"), 1));
		Assert.InRange(Time.time, 6, 6.2f);
		Run(12.92f + 0.1f * (text.Length - 1) - Time.time);
		Assert.Equal(typed ? text : "", tip.text);
		Run(0.2f);
		Assert.Equal("", tip.text);
	}

	// The mission tip and the pause menu's description tell the running mission, one flight after another.
	[Fact]
	public void MissionTipAndDescriptionTellEachFlightsOwnMission() {
		foreach (var (mission, text) in new[] { (1, "Fly from Paris-CDG to Paris-Orly"), (2, "Land at Paris-Orly on runway 26") }) {
			LoadFlight(AircraftInfo.C172, mission, 1);
			MissionTip missionTip = Object.FindObjectOfType<MissionTip>();
			missionTip.secondsOff = 1;
			Host.Step();
			Assert.True(Scenes.RunUntil(() => Shown("MissionTipText"), 2));
			Assert.Equal(text, missionTip.text.text);
			Scenes.Click("ButtonPause");
			Host.Step();
			Assert.Equal(text, GameObject.Find("LabelMissionDescription").GetComponent<UILabel>().text);
		}
		NoErrors();
	}

	// Without a mission the description keeps its text.
	[Fact]
	public void MissionDescriptionWithoutMissionKeepsItsText() {
		MissionCreator.mission = null;
		UILabel label = Scenes.Obj("Description", null).AddComponent<UILabel>();
		label.text = "Free flight";
		label.gameObject.AddComponent<MissionDescription>();
		Host.Step();
		Assert.Equal("Free flight", label.text);
	}

	// On a handheld the quit button hides and the back button quits the menu; elsewhere Escape does nothing.
	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer, false)]
	[InlineData(RuntimePlatform.Android, true)]
	[InlineData(RuntimePlatform.IPhonePlayer, true)]
	[InlineData(RuntimePlatform.WP8Player, true)]
	[InlineData(RuntimePlatform.BlackBerryPlayer, true)]
	[InlineData(RuntimePlatform.TizenPlayer, true)]
	public void BackButtonQuitsTheMenuOnlyOnHandhelds(RuntimePlatform platform, bool mobile) {
		Host.Platform = platform;
		LoadSplash();
		Host.LoadLevel("MainMenu");
		Host.Step(2);
		Assert.Equal(mobile, DevicePlatform.IsMobile());
		Assert.Equal(!mobile, Shown("ButtonQuit"));
		Press("escape");
		Assert.Equal(mobile, Host.QuitRequested);
	}

	// In flight the back button sends its message once per press, however long it is held: pause, then resume.
	[Fact]
	public void BackButtonPausesAndResumesTheFlightOncePerPress() {
		Host.Platform = RuntimePlatform.Android;
		LoadFlight(AircraftInfo.C172, 1, 1);
		Run(1);
		Host.SetKey("escape", true);
		Host.Step(10);
		Assert.True(Shown("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
		Host.SetKey("escape", false);
		Host.Step();
		Assert.True(Shown("PauseMenu"));
		Press("escape", 10);
		Assert.False(Shown("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
		NoErrors("OnChangeCamera");
	}

	// What a UI event trigger calls when the button is selected and deselected.
	[Fact]
	public void SelectButtonShowsItsIndicatorWhileSelected() {
		SelectButton button = Scenes.Obj("Button", null).AddComponent<SelectButton>();
		button.selectionIndicator = Scenes.Obj("Indicator", button.gameObject);
		button.SendMessage("deselected");
		Assert.False(Shown("Indicator"));
		button.SendMessage("selected");
		Assert.True(Shown("Indicator"));
	}

	// Splash reads the shipped PlatformConfig and keeps it across scenes; without the file it logs and keeps the old value.
	[Fact]
	public void PublishSettingsAreReadFromResourcesAndKeptAcrossScenes() {
		PublishSettingsController.publishingPlatform = null;
		LoadSplash();
		PublishingPlatform read = PublishSettingsController.publishingPlatform;
		Assert.NotNull(read);
		Assert.Contains("PublishSettingsController Loaded!!", Host.Log);
		Host.LoadLevel("MainMenu");
		Assert.NotNull(Object.FindObjectOfType<PublishSettingsController>());

		Host.SetFolders(persistent, "src/StreamingAssets", persistent);
		Scenes.Obj("Settings", null).AddComponent<PublishSettingsController>();
		Assert.Same(read, PublishSettingsController.publishingPlatform);
		Assert.Contains("Error: PlatformConfig.bytes not found", Host.Log);
	}
}
