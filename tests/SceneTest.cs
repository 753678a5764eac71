using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts on an empty scene with the game's statics and saved prefs
/// cleared, and builds the objects a level scene holds.
/// </summary>
public abstract class SceneTest
{
	// The game's statics as the process started with them.
	static readonly Dictionary<FieldInfo, object> pristine = new Dictionary<FieldInfo, object>();

	static SceneTest()
	{
		foreach (Type type in new[] { typeof(Constant), typeof(Constant.GameplayData), typeof(FuelManager), typeof(ObjectPool) })
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsLiteral && !f.IsInitOnly)
				{
					object value = f.GetValue(null);
					pristine[f] = value is Array ? ((Array)value).Clone() : value;
				}
			}
		}
	}

	protected SceneTest()
	{
		EngineHost.NewScene();
		PlayerPrefs.DeleteAll();
		GA.Events.Clear();
		Billing.Requests.Clear();
		foreach (KeyValuePair<FieldInfo, object> field in pristine)
		{
			if (field.Value is IList && !(field.Value is Array))
			{
				((IList)field.Value).Clear();
			}
			if (field.Value is IDictionary)
			{
				((IDictionary)field.Value).Clear();
			}
			field.Key.SetValue(null, field.Value is Array ? ((Array)field.Value).Clone() : field.Value);
		}
	}

	protected static GameObject Make(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0)
	{
		var o = new GameObject(name);
		if (parent != null)
		{
			o.transform.parent = parent.transform;
		}
		o.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
		{
			o.tag = tag;
		}
		return o;
	}

	// Sets a field as the editor would, private serialized ones included.
	protected static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	protected static HUDScript MakeHud()
	{
		GameObject hudObject = Make("HUD", tag: "HUD");
		HUDScript hud = hudObject.AddComponent<HUDScript>();
		hud.zombieCountText = Make("ZombieCount", hudObject).AddComponent<TextMesh>();
		hud.bulletsText = Make("Bullets", hudObject).AddComponent<TextMesh>();
		hud.bulletsDisplay = Make("BulletIcon", hudObject);
		hud.bulletsDisplay.AddComponent<tk2dSprite>();
		hud.levelCompletePanel = Make("LevelComplete", hudObject);
		hud.levelFailPanel = Make("LevelFail", hudObject);
		hud.levelCompletePanel.SetActive(false);
		hud.levelFailPanel.SetActive(false);
		hud.buttonsCollider = Make("Buttons", hudObject).AddComponent<Collider>();
		return hud;
	}

	// A level: the HUD, the enemy die sounds and a GameplayScript over a container of enemies
	// tagged "enemy" at the given x positions.
	protected static GameplayScript MakeLevel(params float[] enemyXs)
	{
		GameObject dieSound = Make("EnemyDieSound");
		for (int i = 0; i < 3; i++)
		{
			Make("Sound" + i, dieSound).AddComponent<AudioSource>();
		}
		GameObject enemies = Make("Enemies");
		for (int i = 0; i < enemyXs.Length; i++)
		{
			GameObject enemy = Make("Enemy" + (i + 1), enemies, "enemy", enemyXs[i]);
			enemy.AddComponent<Enemy>();
			enemy.AddComponent<BoxCollider2D>();
		}
		GameplayScript level = Make("Gameplay").AddComponent<GameplayScript>();
		level.enemyContainer = enemies;
		level.hud = MakeHud();
		return level;
	}

	// A civilian (or the hero, tagged "Hero") with body, rig, ragdoll part and blast.
	protected static Civilian MakeCivilian(string tag, float x = 0)
	{
		GameObject root = Make(tag + "Root");
		GameObject person = Make(tag, root, tag, x);
		person.AddComponent<Rigidbody2D>();
		person.AddComponent<BoxCollider2D>();
		Civilian civilian = person.AddComponent<Civilian>();
		civilian.isPlayer = tag == "Hero";
		GameObject rig = Make("Rig", person);
		civilian.animatedEnemy = Make("Body", rig);
		civilian.ragdoll = Make("Ragdoll", rig);
		GameObject part = Make("Part", civilian.ragdoll);
		part.AddComponent<Rigidbody2D>();
		part.AddComponent<BoxCollider2D>();
		civilian.ragdoll.SetActive(false);
		civilian.blast = Make("Blast", person);
		civilian.blast.SetActive(false);
		Make("topCenter", person);
		return civilian;
	}

	protected static GameObject MakeBulletPrefab(string tag = "Bullet")
	{
		GameObject prefab = Make("Bullet", tag: tag);
		prefab.AddComponent<Bullet>();
		prefab.AddComponent<Rigidbody2D>().mass = 1000;
		prefab.AddComponent<CircleCollider2D>();
		prefab.SetActive(false);
		return prefab;
	}
}
