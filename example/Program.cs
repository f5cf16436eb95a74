// Plays the game's scripts as the Unity host does: builds the scene and fills the inspector fields, saves the
// KEY=N settings, starts the scene, plays a frame, then plays each step, N frames or a button click
// ("Method" or "Method:N"), printing what the screen would show after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

/// <summary>
/// Holds what Show prints and what the tests inspect. ShopObjects lists the six guns, then the six
/// specs, then the six lights, then every GameObject field of GunSelection in GetFields order. Show
/// and the tests list active names in exactly this order.
/// </summary>
public record Scene (GunSelection Shop, GameObject[] ShopObjects, PrivacyPolicy Policy, DollarRotation Dollar,
	MoveAI AI, Displace Displace, SpecularLighting Specular, Material Water);

public static class Program
{
	/// <summary>
	/// Only these settings appear after "saved:" in Show, and only when they are not 0; any other
	/// key is still stored.
	/// </summary>
	static readonly string[] Keys = { "Gold", "Cash", "LockLevels", "FirstTime", "POLICY", "SelectedCar",
		"Unlocked1", "Unlocked2", "Unlocked3", "Unlocked4", "Unlocked5",
		"isGun1", "isGun2", "isGun3", "isGun4", "isGun5" };

	public static void Main (string[] args)
	{
		Run (args);
	}

	/// <summary>
	/// The KEY=N arguments are saved before StartScene so that Awake and Start can read them. Every
	/// other argument is a step, run in order after the first frame. For example, Run("Gold=30",
	/// "ActiveCras:1", "2") saves Gold as 30, starts the scene, plays a frame, calls ActiveCras(1),
	/// then plays two frames.
	/// </summary>
	public static Scene Run (params string[] args)
	{
		var scene = BuildScene ();
		foreach (var pref in args.Where (a => a.Contains ('=')).Select (a => a.Split ('=')))
			PlayerPrefs.SetInt (pref[0], int.Parse (pref[1]));
		PlayerLoop.StartScene ();
		PlayerLoop.PlayFrame ();
		Show (scene, "start");
		foreach (var step in args.Where (a => !a.Contains ('='))) {
			Step (scene, step);
			Show (scene, step);
		}
		return scene;
	}

	public static Scene BuildScene ()
	{
		// Clears the engine's objects, coroutines, loads, keywords and time, but not PlayerPrefs,
		// so settings from an earlier Run in the same process carry over.
		PlayerLoop.Reset ();
		var shop = new GameObject ("shop").AddComponent<GunSelection> ();
		// Every public GameObject, Text or Image field gets a new object named after the field,
		// and that name is what Show prints.
		foreach (var field in typeof(GunSelection).GetFields ()) {
			if (field.FieldType == typeof(GameObject))
				field.SetValue (shop, new GameObject (field.Name));
			if (field.FieldType == typeof(Text))
				field.SetValue (shop, new GameObject (field.Name).AddComponent<Text> ());
			if (field.FieldType == typeof(Image))
				field.SetValue (shop, new GameObject (field.Name).AddComponent<Image> ());
		}
		var guns = Enumerable.Range (0, 6);
		shop.guns = guns.Select (n => new GameObject ("gun" + n).transform).ToArray ();
		shop.gunsSpecs = guns.Select (n => new GameObject ("gunsSpecs" + n)).ToArray ();
		shop.gunlight = guns.Select (n => new GameObject ("gunlight" + n)).ToArray ();
		// prices[n] is the cost of gun n; gun 0 costs nothing.
		shop.prices = new[] { 0, 600, 1000, 1500, 2500, 4000 };
		// Both start hidden, and Show prints "hidden" for the bar until it is activated.
		shop.loadingScreenBG.SetActive (false);
		shop.fillImage.gameObject.SetActive (false);
		var shopObjects = shop.guns.Select (t => t.gameObject).Concat (shop.gunsSpecs).Concat (shop.gunlight)
			.Concat (typeof(GunSelection).GetFields ().Select (f => f.GetValue (shop)).OfType<GameObject> ()).ToArray ();

		var policy = new GameObject ("policy").AddComponent<PrivacyPolicy> ();
		policy.policyPanel = new GameObject ("policyPanel");

		var dollar = new GameObject ("dollar").AddComponent<DollarRotation> ();
		dollar.rotSpeed = 30;

		var ai = new GameObject ("AI").AddComponent<MoveAI> ();
		ai.gameObject.AddComponent<CharacterController> ();
		ai.speed = 5;
		ai.rotationSpeed = 5;
		// Three corners of a 10-unit square on the ground; the AI starts at the origin, the fourth
		// corner.
		ai.wayPoints = new[] { new Vector3 (10, 0, 0), new Vector3 (10, 0, 10), new Vector3 (0, 0, 10) }.Select (p => {
			var point = new GameObject ("wayPoint").transform;
			point.position = p;
			return point;
		}).ToArray ();

		// One material serves the WaterBase, the Renderer and Show, so whatever is written to it
		// during frames shows up in the output.
		var water = new Material ();
		water.SetVector ("WaveSpeed", new Vector4 (1, -0.5f, 0.5f, 0));
		water.SetFloat ("_WaveScale", 2);
		var sea = new GameObject ("water");
		sea.AddComponent<WaterBase> ().sharedMaterial = water;
		sea.AddComponent<Renderer> ().sharedMaterial = water;
		var displace = sea.AddComponent<Displace> ();
		var specular = sea.AddComponent<SpecularLighting> ();
		specular.specularLight = new GameObject ("light").transform;
		specular.specularLight.rotation = Quaternion.Euler (50, 30, 0);
		sea.AddComponent<WaterBasic> ();
		return new Scene (shop, shopObjects, policy, dollar, ai, displace, specular, water);
	}

	public static void Step (Scene scene, string step)
	{
		// A number plays that many frames, and 0 or less plays none. Anything else is a click: the
		// name before ':' is looked up on the six components in the order listed, and the first
		// match wins. An integer after ':' becomes its one argument, so "ActiveCras:-1" calls
		// ActiveCras(-1).
		if (int.TryParse (step, out int frames)) {
			for (int n = 0; n < frames; n++)
				PlayerLoop.PlayFrame ();
			return;
		}
		var click = step.Split (':');
		var components = new MonoBehaviour[] { scene.Shop, scene.Policy, scene.Dollar, scene.AI, scene.Displace, scene.Specular };
		var target = components.FirstOrDefault (c => c.GetType ().GetMethod (click[0]) != null);
		if (target == null)
			Console.WriteLine ("No button " + click[0] + " in the scene");
		else
			target.GetType ().GetMethod (click[0]).Invoke (target, click.Length > 1 ? new object[] { int.Parse (click[1]) } : null);
	}

	static void Show (Scene scene, string step)
	{
		var shop = scene.Shop;
		var dollar = scene.Dollar.transform.rotation;
		// ON is checked first; "none" means neither keyword is set.
		var displacement = Shader.IsKeywordEnabled ("WATER_VERTEX_DISPLACEMENT_ON") ? "ON" : Shader.IsKeywordEnabled ("WATER_VERTEX_DISPLACEMENT_OFF") ? "OFF" : "none";
		Console.WriteLine ($"[{step}] gold {shop.gold.text} | cash {shop.cash.text} | price '{shop.price2.text} {shop.price.text}' | {shop.playerLvl.text}"
			+ $" | level bar {shop.lvlImage.fillAmount} | loading bar {(shop.fillImage.gameObject.activeSelf ? shop.fillImage.fillAmount : "hidden")}");
		Console.WriteLine ($"  gun i {shop.i}; shown: {string.Join (" ", scene.ShopObjects.Where (o => o.activeSelf).Select (o => o.name))}");
		Console.WriteLine ($"  policy panel {(scene.Policy.policyPanel.activeSelf ? "shown" : "hidden")} | saved: "
			+ string.Join (" ", Keys.Where (k => PlayerPrefs.GetInt (k) != 0).Select (k => k + "=" + PlayerPrefs.GetInt (k))));
		// 2·atan2(z, w) is the angle of a rotation about z alone; for example, (0, 0, 0.342,
		// 0.940) prints 40.0.
		Console.WriteLine ($"  dollar z {2 * Math.Atan2 (dollar.z, dollar.w) * 180 / Math.PI:0.0} | AI at {scene.AI.transform.position}"
			+ $" | WATER_VERTEX_DISPLACEMENT_{displacement} | _WaveOffset {scene.Water.GetVector ("_WaveOffset")} | _WorldLightDir {scene.Water.GetVector ("_WorldLightDir")}");
	}
}
