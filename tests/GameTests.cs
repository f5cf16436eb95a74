/*
 * xUnit tests that play the example's scene through Program.Run and Program.Step, then check what
 * the scripts leave behind: active objects, saved settings, component fields, material values and
 * the engine's printed messages. The constructor sends console output to a buffer and clears the
 * saved settings before each test. Within one test, later Run calls keep the settings of earlier
 * ones, because BuildScene clears the scene but not PlayerPrefs. Frame counts turn into game time
 * at 0.02 s a frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the example's scene as the program does: settings, start, a frame, then steps.
public class GameTests
{
	/// <summary>
	/// Catches all console output, including the stub engine's "[engine]" lines, so tests can
	/// search it for scene loads and opened URLs.
	/// </summary>
	readonly StringWriter printed = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (printed);
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// Gives the same names, in the same ShopObjects order, as Show's "shown" line, so expected
	/// strings must follow that order.
	/// </summary>
	static string Shown (Scene s)
	{
		return string.Join (" ", s.ShopObjects.Where (o => o.activeSelf).Select (o => o.name));
	}

	/// <summary>
	/// Holds only for a rotation about z alone; for example, (0, 0, sin 20°, cos 20°) gives 40.
	/// </summary>
	static float ZAngle (Quaternion q)
	{
		return (float)(2 * Math.Atan2 (q.z, q.w) * 180 / Math.PI);
	}

	// Whether ten frames bring the AI about a whole step closer to the waypoint.
	static bool Approaches (Scene s, int point)
	{
		float before = Vector3.Distance (s.AI.transform.position, s.AI.wayPoints[point].position);
		Program.Step (s, "10");
		// Ten frames are 0.2 s of game time. BuildScene sets speed 5, and 5 × 0.2 gives the whole
		// step of 1 unit, of which more than 0.8 is required.
		return before - Vector3.Distance (s.AI.transform.position, s.AI.wayPoints[point].position) > 0.8f;
	}

	[Fact]
	public void DollarSwingsUpTo50DegreesAndBack ()
	{
		// One frame in Run plus 99 makes 100 frames, or 2 s. The last argument of Assert.Equal is
		// decimal places, so 40 must match to one decimal.
		var s = Program.Run ("99");
		Assert.Equal (40, ZAngle (s.Dollar.transform.rotation), 1);
	}

	[Fact]
	public void AIWalksToEachWayPointInTurnThenBackToTheFirst ()
	{
		// Run plays 41 frames here. Each later block of frames is followed by ten more inside
		// Approaches, which checks the AI is heading for waypoints 0, 1, 2 and then 0 again.
		var s = Program.Run ("40");
		Assert.True (s.AI.transform.forward.x > 0.9f);
		Assert.True (s.AI.transform.position.y < -0.5f);
		Assert.True (Approaches (s, 0));
		Program.Step (s, "50");
		Assert.True (Approaches (s, 1));
		Program.Step (s, "80");
		Assert.True (Approaches (s, 2));
		Program.Step (s, "80");
		Assert.True (Approaches (s, 0));
	}

	[Fact]
	public void PolicyPanelShowsUntilAccepted ()
	{
		// These runs share PlayerPrefs. Later hides the panel without saving POLICY, so the next
		// plain run shows it again. Accept saves POLICY=1, and the later redirection run is
		// expected to keep the panel hidden.
		Assert.False (Program.Run ("Later").Policy.policyPanel.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("POLICY"));
		Assert.True (Program.Run ().Policy.policyPanel.activeSelf);
		Assert.False (Program.Run ("Accept").Policy.policyPanel.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("POLICY"));
		Assert.False (Program.Run ("PrivacyPolicyRedirection").Policy.policyPanel.activeSelf);
		Assert.Contains ("open URL http://studio.example/privacy.html", printed.ToString ());
	}

	[Fact]
	public void DisplacementKeywordFollowsTheComponent ()
	{
		var s = Program.Run ();
		Assert.True (Shader.IsKeywordEnabled ("WATER_VERTEX_DISPLACEMENT_ON"));
		Assert.False (Shader.IsKeywordEnabled ("WATER_VERTEX_DISPLACEMENT_OFF"));
		// The enabled setter sends OnDisable at once, so the keywords change with no frame played.
		s.Displace.enabled = false;
		Assert.True (Shader.IsKeywordEnabled ("WATER_VERTEX_DISPLACEMENT_OFF"));
		Assert.False (Shader.IsKeywordEnabled ("WATER_VERTEX_DISPLACEMENT_ON"));
	}

	[Fact]
	public void WaterLightDirectionIsTheLightsForwardUnlessThereIsNoLight ()
	{
		var s = Program.Run ();
		Assert.Equal ((Vector4)s.Specular.specularLight.forward, s.Water.GetVector ("_WorldLightDir"));
		s.Specular.specularLight = null;
		// Clearing the value first makes the check meaningful: one frame with no light must leave
		// _WorldLightDir at zero.
		s.Water.SetVector ("_WorldLightDir", new Vector4 ());
		Program.Step (s, "1");
		Assert.Equal (new Vector4 (), s.Water.GetVector ("_WorldLightDir"));
	}

	[Fact]
	public void WaveOffsetScrollsWithTimeWithinZeroToOne ()
	{
		// One frame plus 749 makes 750 frames, or 15 s of game time.
		var offset = Program.Run ("749").Water.GetVector ("_WaveOffset");
		Assert.Equal (0.5f, offset.x, 0.001f);
		Assert.Equal (0.25f, offset.y, 0.001f);
		Assert.Equal (0.75f, offset.z, 0.001f);
	}

	[Fact]
	public void ShopStartsOnGunZeroWithTheDialogsClosedAndTheLevelBar ()
	{
		var s = Program.Run ("LockLevels=4");
		Assert.Equal ("gun0 gunsSpecs0 gunlight0 unlockbtn equip1 equip2 equip3 equip4 equip5 selectbtn", Shown (s));
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstTime"));
		Assert.Equal (0.5f, s.Shop.lvlImage.fillAmount);
		Assert.Equal ("Lvl 5", s.Shop.playerLvl.text);
	}

	[Fact]
	public void ShopShowsMoneyAndThePriceOfLockedGunsAndWrapsTheIndex ()
	{
		var s = Program.Run ("Gold=30", "Cash=40", "Unlocked2=2");
		Assert.Equal ("30 40", s.Shop.gold.text + " " + s.Shop.cash.text);
		// The two texts and the joining space must make three spaces together.
		Assert.Equal ("   ", s.Shop.price2.text + " " + s.Shop.price.text);
		Program.Step (s, "ActiveCras:1");
		Program.Step (s, "2");
		Assert.Equal ("Unlock At 600 Cash", s.Shop.price2.text + " " + s.Shop.price.text);
		Program.Step (s, "ActiveCras:2");
		Program.Step (s, "2");
		Assert.Equal ("   ", s.Shop.price2.text + " " + s.Shop.price.text);
		// An index below 0 is expected to wrap to 5, and one above 5 to wrap to 0.
		Program.Step (s, "ActiveCras:-1");
		Program.Step (s, "1");
		Assert.Equal (5, s.Shop.i);
		Program.Step (s, "ActiveCras:6");
		Program.Step (s, "1");
		Assert.Equal (0, s.Shop.i);
	}

	[Fact]
	public void ChoosingAGunShowsItWithItsBuyButtonAndTheLock ()
	{
		var s = Program.Run ("ActiveCras:2");
		Assert.Equal ("gun2 gunsSpecs2 gunlight2 unlockbtn lockBtn buy2 equip2 equip3 equip4 equip5 selectbtn", Shown (s));
	}

	[Fact]
	public void UnlockSpendsGoldOrOpensTheStore ()
	{
		// 599 gold is one short of gun 1's price of 600, so nothing is spent. With 700 gold, 600
		// is spent, leaving 100.
		var s = Program.Run ("Gold=599", "ActiveCras:1", "1", "Unlock");
		Assert.Equal (599, PlayerPrefs.GetInt ("Gold"));
		Assert.Equal ("gunsSpecs1 gunlight1 unlockbtn lockBtn buy1 equip2 equip3 equip4 equip5 selectbtn storeDialog", Shown (s));
		s = Program.Run ("Gold=700", "ActiveCras:1", "1", "Unlock", "1");
		Assert.Equal (100, PlayerPrefs.GetInt ("Gold"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Unlocked1"));
		Assert.Equal ("gun1 gunsSpecs1 gunlight1 unlockbtn buy1 equip2 equip3 equip4 equip5 selectbtn", Shown (s));
	}

	[Theory]
	[InlineData (1, 600)]
	[InlineData (2, 1000)]
	[InlineData (3, 1500)]
	[InlineData (4, 2500)]
	[InlineData (5, 4000)]
	public void BuyingAGunSpendsItsCostOrOpensTheCashDialog (int gun, int cost)
	{
		var bought = $"gun{gun} gunsSpecs{gun} gunlight{gun} unlockbtn equip1 equip2 equip3 equip4 equip5 selectbtn";
		// Exactly the cost is given, so the cash must drop to 0. The second run passes no Cash and
		// relies on what the first run saved.
		var s = Program.Run ("Cash=" + cost, "ActiveCras:" + gun, "BuyGun" + gun);
		Assert.Equal (0, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (bought, Shown (s));
		// The shop opened again keeps the gun bought, also after browsing to another gun and back.
		s = Program.Run ("ActiveCras:" + gun, "ActiveCras:" + (gun % 5 + 1), "ActiveCras:" + gun);
		Assert.Equal (bought, Shown (s));
		// Clears the purchase above so it does not carry into the attempt with one cash short.
		PlayerPrefs.DeleteAll ();
		s = Program.Run ("Cash=" + (cost - 1), "ActiveCras:" + gun, "ShowStore", "BuyGun" + gun);
		Assert.Equal (cost - 1, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal ($"gunsSpecs{gun} gunlight{gun} unlockbtn lockBtn buy{gun} equip2 equip3 equip4 equip5 selectbtn cashDialog", Shown (s));
	}

	[Fact]
	public void DialogsHideTheGunsAndOkClosesThemAll ()
	{
		var s = Program.Run ("ActiveCras:3", "FreeGold");
		Assert.Equal ("gunsSpecs3 gunlight3 unlockbtn lockBtn buy3 equip2 equip3 equip4 equip5 selectbtn", Shown (s));
		Program.Step (s, "ShowStore");
		Assert.Equal ("gunsSpecs3 gunlight3 unlockbtn lockBtn buy3 equip2 equip3 equip4 equip5 selectbtn storeDialog", Shown (s));
		// No click opens these three dialogs in the test, so they are activated directly to check
		// that Ok closes them.
		foreach (var dialog in new[] { s.Shop.cashDialog, s.Shop.noAdsDia, s.Shop.yesAdsDia })
			dialog.SetActive (true);
		Program.Step (s, "Ok");
		Assert.Equal ("gun3 gunsSpecs3 gunlight3 unlockbtn lockBtn buy3 equip2 equip3 equip4 equip5 selectbtn", Shown (s));
	}

	[Fact]
	public void SelectSavesTheGunAndLoadsLevelsSelectionAndBackLoadsTheMainMenu ()
	{
		// Scene loads come from the stub's Application.LoadLevel, which only prints, so the test
		// reads them from the captured console.
		var s = Program.Run ("ActiveCras:2", "Select");
		Assert.Equal (2, PlayerPrefs.GetInt ("SelectedCar"));
		Assert.Contains ("load scene LevelsSelection", printed.ToString ());
		Program.Step (s, "PreviousLevel");
		Assert.Contains ("load scene Main Menu", printed.ToString ());
	}

	[Fact]
	public void LoadingBarFollowsTheLoadAndTheLevelLoads ()
	{
		var s = Program.Run ("LoadTheLevel:3");
		Assert.True (s.Shop.loadingScreenBG.activeSelf && s.Shop.fillImage.gameObject.activeSelf);
		// The stub raises progress 0.3 a frame up to 0.9 and completes the load on the frame after
		// it reaches 0.9. The build-index message therefore appears only on the fourth frame.
		foreach (float fill in new[] { 0.3f, 0.6f, 1 }) {
			Program.Step (s, "1");
			Assert.Equal (fill, s.Shop.fillImage.fillAmount, 0.001f);
		}
		Assert.DoesNotContain ("build index", printed.ToString ());
		Program.Step (s, "1");
		Assert.Contains ("load scene build index 3", printed.ToString ());
	}
}
