using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads the scene as the engine would, with the objects wired in code. The example and the tests
/// both load it here.
/// </summary>
public static class Scene {
	
	// Each script by its object's name, which the example's commands use.
	public static Dictionary<string, MonoBehaviour> scripts = new Dictionary<string, MonoBehaviour>();
	
	public static void Load(){
		Add<MenuLineFire>("Menu");
		StoreLineFire store = Add<StoreLineFire>("Store");
		PlayLineFire play = Add<PlayLineFire>("Play");
		OverLineFire over = Add<OverLineFire>("Over");
		Add<RateLineFire>("Rate");
		LevelLineFire level = Add<LevelLineFire>("Level");
		WeaponLineFire weapon = Add<WeaponLineFire>("Weapon");
		Add<GameSniper>("GameSniper");
		Add<GameSoundController>("Sound");
		Add<GameSoundController2>("Sound2");
		Add<AdjustMinMap>("MinMap");
		Player player = Add<Player>("_Player");
		Camera.mainCamera = new GameObject("MainCamera").AddComponent<Camera>();
		
		// One object held by two scripts is wired to both.
		Fill(play);
		over.playObj = play.playObj;
		play.playerObj = player.gameObject;
		foreach (MonoBehaviour script in scripts.Values) Fill(script);
		
		// Custom mode hides the countdown's and the level's panels, not the whole HUD.
		foreach (UILabel label in new[]{play.limitTime, play.level}) {
			GameObject panel = new GameObject(label.name + "Panel");
			panel.transform.parent = play.playObj.transform;
			label.transform.parent = panel.transform;
		}
		// The map and rank pages are shown and hidden on their own, beside the store's other pages,
		// and labels sit on the page that shows them.
		store.mapObj.transform.parent = store.transform;
		store.rankObj.transform.parent = store.transform;
		Under(store.settingObj, store.sensitivity, store.sensitivityLabel);
		Under(store.rankObj, store.levelLabels);
		Under(store.rankObj, store.customLabels);
		Under(store.weaponObj, weapon.gunsClips, weapon.curWeapon);
		// The map prefabs stay out of the scene. Only the copy a round makes is found.
		foreach (GameObject map in store.maps) {
			map.tag = "MAP";
			map.transform.parent = null;
			map.SetActive(false);
		}
		// Enemies and a corpse, which the HUD's Back clears. All screens but the menu start hidden.
		new GameObject("Gangster").tag = "Gangsters";
		new GameObject("GangsterDeath").tag = "GangstersDeath";
		foreach (GameObject screen in new[]{store.storeObj, store.mapObj, store.rankObj, play.playObj, over.gameOverObj, level.levelObj}) {
			screen.SetActiveRecursively(false);
		}
	}
	
	static T Add<T>(string name) where T : MonoBehaviour {
		T script = new GameObject(name).AddComponent<T>();
		scripts[name] = script;
		return script;
	}
	
	/// <summary>
	/// Fills each empty public object and widget field with a blank child named after the field,
	/// three for an array. The first GameObject field is the screen, and the rest sit under it.
	/// </summary>
	static void Fill(MonoBehaviour script){
		Transform screen = script.transform;
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (!typeof(Object).IsAssignableFrom(type) || field.GetValue(script) != null) continue;
			if (field.FieldType.IsArray) {
				Array items = Array.CreateInstance(type, 3);
				for (int i = 0; i < 3; i++) items.SetValue(Make(type, field.Name + i, screen), i);
				field.SetValue(script, items);
			} else {
				Object item = Make(type, field.Name, screen);
				field.SetValue(script, item);
				if (screen == script.transform && item is GameObject g) screen = g.transform;
			}
		}
	}
	
	static Object Make(Type type, string name, Transform parent){
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
			GameObject g = new GameObject(name);
			g.transform.parent = parent;
			return type == typeof(GameObject) ? g : g.AddComponent(type);
		}
		Object item = (Object)Activator.CreateInstance(type);
		item.name = name;
		return item;
	}
	
	static void Under(GameObject parent, params Component[] items){
		foreach (Component item in items) item.transform.parent = parent.transform;
	}
}
