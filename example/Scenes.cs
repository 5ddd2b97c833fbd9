/*
 * Builds each scene in code and registers the builders in build order, so Title is index 0, and
 * City and Highway share one builder and differ only by name. Obj makes a named object, optionally
 * under a parent. Add attaches a component, lets the builder set its fields, then gives each
 * still-null object or component field of a script its own child object. Panels and dialogs
 * reached through such fields are hidden right after building.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The game's scenes, built in code as the scene files would hold them, in build order.</summary>
public static class Scenes {

	public static void Register() {
		Application.productName = "Racer";
		SceneManager.AddScene("Title", Title);
		SceneManager.AddScene("Garage", Garage);
		SceneManager.AddScene("Locations", Locations);
		SceneManager.AddScene("City", Race);
		SceneManager.AddScene("Highway", Race);
	}

	static void Title() {
		Navigation(null, "Garage").isTitleScene = true;
		// SoundManager, MusicSoundManager and AnalyticsIntegration keep their first copy across
		// scenes, so a second visit to Title builds copies that remove themselves.
		Add<Settings>(Obj("Settings"));
		Add<SoundManager>(Obj("SoundManager"));
		Add<MusicSoundManager>(Obj("MusicSoundManager"));
		Add<AnalyticsIntegration>(Obj("AnalyticsIntegration"));
	}

	static void Garage() {
		var shop = Obj("CarShop");
		var cars = new List<CarToBuy>();
		// Each tuple is name, price, top speed, handling and brake step; only the free Hatchback
		// starts unlocked.
		foreach (var (car, price, speed, handling, braking) in new[] {
				("Hatchback", 0, 40f, 0.5f, 0.025f), ("Coupe", 1000, 50f, 0.75f, 0.03f), ("Supercar", 3000, 65f, 1f, 0.04f) }) {
			// Each car sits under its shop item, giving paths like CarShop/Shop_Coupe/Coupe.
			var item = Obj("Shop_" + car, shop);
			var control = Add<CarControl>(Obj(car, item), c => { c.maxSpeed = speed; c.xSpeed = handling; c.brakeStep = braking; });
			Add<Animation>(item);
			cars.Add(Add<CarToBuy>(item, c => { c.objCar = control.gameObject; c.price = price; c.unlocked = price == 0; }));
		}
		Add<CarShop>(shop, s => s.carList = cars);
		CashDialog();
		Navigation("Title", "Locations");
	}

	static void Locations() {
		foreach (var (scene, price) in new[] { ("City", 0), ("Highway", 1500) })
			Add<LocationToBuy>(Obj("Location_" + scene), l => { l.sceneName = scene; l.scenePrice = price; l.sceneUnlocked = price == 0; })
				.loadingPanel.SetActive(false);
		CashDialog();
		Navigation("Garage", null);
	}

	static void Race() {
		var player = Obj("PlayerCar");
		Add<CarControl>(player);
		// Setting playerTransform before the field scan keeps Add from giving it a child object.
		Add<GameController>(Obj("GameController"), g => g.playerTransform = player.transform);
		var ui = Add<UIManager>(Obj("UIManager"));
		ui.loadingPanel.SetActive(false);
		ui.rateUsDialog.SetActive(false);

		// Car_1 runs up behind the slower Car_2 in its lane; Car_3 starts more than 20 m behind the player.
		foreach (var (id, x, z, kmh) in new[] { (1, 0f, 10f, 90f), (2, 0f, 30f, 50f), (3, 4f, -25f, 60f) }) {
			var car = Obj("Car_" + id);
			car.tag = "Car";
			car.transform.position = new Vector3(x, 0, z);
			Add<Rigidbody>(car);
			Add<Animation>(car, a => a.clip = "Wheels");
			// Two boxes, 1.5 m ahead of and 1.5 m behind the car's position, so a car touches
			// whatever is near either end.
			Add<BoxCollider>(car, b => b.center = new Vector3(0, 0, 1.5f));
			Add<BoxCollider>(car, b => b.center = new Vector3(0, 0, -1.5f));
			Add<ObstacleCar>(car, o => o.carSpeeds = new[] { kmh });
		}

		var mirror = Obj("RearMirrorCamera");
		mirror.tag = "RearMirrorCamera";
		Add<Camera>(mirror);
		var canvas = Obj("SecondCameraCanvas");
		Add<Canvas>(canvas);
		Add<SecondCameraCanvas>(canvas);

		Add<CFX_AutoRotate>(Obj("Spinner"), r => { r.rotation = new Vector3(0, 90, 0); r.space = Space.World; });
		Add<CFX2_AutoRotate>(Obj("Spinner2"));
		var sparks = Obj("Sparks");
		Add<ParticleSystem>(sparks);
		Add<CFX_AutoDestructShuriken>(sparks, s => s.OnlyDeactivate = true);
		// ExplosionParticles is made under Explosion, and the no-children destroyer goes on that
		// parent.
		var fire = Obj("ExplosionParticles", Obj("Explosion"));
		Add<CFX_AutodestructWhenNoChildren>(fire.transform.parent.gameObject);
		Add<ParticleSystem>(fire, p => p.duration = 2);
		Add<CFX_AutoDestructShuriken>(fire);

		Add<PlayerSoundManager>(Obj("PlayerSoundManager"));
		Add<NumPlaysData>(Obj("NumPlaysData"));
	}

	static void CashDialog() {
		Add<BuyCashDialog>(Obj("BuyCashDialog")).objDialog.SetActive(false);
	}

	static NavigationManager Navigation(string back, string next) {
		var navigation = Add<NavigationManager>(Obj("NavigationManager"), n => { n.sceneToGoBack = back; n.sceneToGoNext = next; });
		navigation.loadingPanel.SetActive(false);
		return navigation;
	}

	/// <summary>
	/// Objects made without a parent are roots, which the next scene load destroys unless they are
	/// kept.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		return g;
	}

	// A game script's field left unset is wired as a scene file would hold it: a child object named after the field, carrying the field's type.
	static T Add<T>(GameObject g, Action<T> set = null) where T : Component {
		var c = g.AddComponent<T>();
		// The builder's values come first, so any field it sets is never replaced by a child
		// object.
		set?.Invoke(c);
		foreach (var f in typeof(T).GetFields())
			if (c is MonoBehaviour && !f.IsStatic && f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))) {
				var child = Obj(f.Name, g);
				f.SetValue(c, f.FieldType == typeof(GameObject) ? child : child.AddComponent(f.FieldType));
			}
		return c;
	}
}
