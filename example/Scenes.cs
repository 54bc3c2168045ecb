// The scenes, each built the way the engine loads one from its file: objects get their components'
// values while inactive, then are activated. Reference fields a scene file would fill get blank
// placeholders; by hand only what the code checks by name, tag, array length or type, an object two
// scripts share, and what must not ride with an object that moves itself.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static readonly string[] Names = { "BuoyManager", "DancerControl", "PersonControl", "CayManControl", "CountNumControl", "GassNumber",
		"FrogControl", "Jump", "Penguin", "SoapControl", "StackCake", "GoldenFingers", "Loading", "ManualManager", "Demo" };
	static readonly List<GameObject> built = new List<GameObject>();

	// Loads the scene afresh and runs its first frame, so every Start has run.
	public static void Load(string name)
	{
		Host.Unload();
		Host.LevelLoader = level => Debug.Log("Level " + level + " is loaded: it is not part of this code.");
		Build(name);
		foreach (GameObject go in built)
			foreach (Component c in go.GetComponents<Component>())
				Fill(c);
		foreach (GameObject go in built)
			go.SetActive(true);
		built.Clear();
		Host.Frame(1 / 60f);
	}

	static void Build(string name)
	{
		Obj<SoundManager>("SoundManager");
		switch (name)
		{
			case "BuoyManager":
				BuoyManager buoys = Obj<BuoyManager>("BuoyManager");
				buoys.buoy0 = Prefab<Buoy>("buoy0", typeof(tk2dSprite));
				buoys.buoy1 = Prefab<Buoy>("buoy1", typeof(tk2dSprite));
				buoys.buoy1.buoyType = BuoyType.buoy1;
				break;
			case "DancerControl":
				Obj<Grade>("Grade");
				DancerControl dancers = Obj<DancerControl>("DancerControl");
				dancers.Dancer = Prefab<tk2dSprite>("Dancer").gameObject;
				dancers.DancerSound = new AudioClip[8];
				Obj<ButtonControl>("ButtonControl");
				break;
			case "PersonControl":
				Obj<Grade>("Grade");
				Transform stairs = new GameObject("Stairs").transform;
				stairs.parent = new GameObject("Stage").transform;
				PersonControl climber = Obj<PersonControl>("Person", typeof(Animation));
				climber.transform.parent = stairs;
				// The climber moves itself: its time text, the floor and the door, one for it and the stairs, stand apart.
				climber.TimeText = Obj<tk2dTextMesh>("TimeText");
				climber.floor = Obj<tk2dSprite>("floor");
				climber.door = Obj<tk2dSprite>("door");
				Obj<ButtonControl_4>("ButtonControl_4");
				StairControl_4 flight = Obj<StairControl_4>("StairControl_4");
				flight.stair = Prefab<Stair_4>("Stair");
				flight.door = climber.door;
				break;
			case "CayManControl":
				Obj<Grade>("Grade");
				CayManControl gauge = Obj<CayManControl>("CayManControl");
				gauge.cut = (tk2dSpriteAnimator)Child(gauge, "cut", typeof(tk2dSpriteAnimator));
				gauge.cut.gameObject.AddComponent<Animation>();
				// The pointer starts one unit below the red zone's centre and rises through it.
				gauge.EnergyPointer = Child(gauge, "EnergyPointer", typeof(Renderer)).gameObject;
				gauge.EnergyPointer.transform.position = new Vector3(0, -1, 0);
				break;
			case "CountNumControl":
				Obj<Grade>("Grade");
				Num sheep = Prefab<Num>("Num", typeof(tk2dSprite));
				sheep.right = Prefab<Result>("right", typeof(tk2dSprite)).gameObject;
				sheep.wrong = Prefab<Result>("wrong", typeof(tk2dSprite)).gameObject;
				Obj<CountNumControl>("CountNumControl").numPre = sheep;
				break;
			case "GassNumber":
				Obj<Grade>("Grade");
				Obj<CowAnimation>("CowAnimation");
				GassNumber quiz = Obj<GassNumber>("GassNumber");
				for (int i = 0; i < 3; i++)
				{
					GassBtn button = Obj<GassBtn>("Btn" + i);
					button.number = quiz.Btn[i] = (tk2dTextMesh)Child(button, "number", typeof(tk2dTextMesh));
				}
				break;
			case "FrogControl":
				FrogControl runner = Obj<FrogControl>("Runner", typeof(tk2dSpriteAnimator), typeof(Collider2D));
				runner.tag = "Player";
				runner.transform.position = new Vector3(-1.4f, 0.1f, -0.041f);
				// The texts and lane buttons don't ride with the runner as it changes lanes.
				runner.UpButton = Obj<tk2dUIItem>("UpButton");
				runner.DownButton = Obj<tk2dUIItem>("DownButton");
				runner.ScoreText = Obj<tk2dTextMesh>("ScoreText");
				runner.TimeText = Obj<tk2dTextMesh>("TimeText");
				// The clock it shows at its finish is a copy, kept out of the scene until then.
				runner.Clock = Prefab<Renderer>("Clock").gameObject;
				PropManage props = Obj<PropManage>("PropManage");
				props.timer = Prop("timer", PropType.addTime);
				props.block = Prop("block", PropType.block);
				props.addSpeed = Prop("addSpeed", PropType.addSpeed);
				props.addTime = Prefab<AddTime>("addTime", typeof(tk2dSprite));
				break;
			case "Jump":
				Jump jump = Obj<Jump>("Jump");
				jump.station = Prefab<tk2dSprite>("station").gameObject;
				jump.stumpOne = Prefab<tk2dSprite>("Stump_one").gameObject;
				jump.stumpDouble = Prefab<tk2dSprite>("Stump_double").gameObject;
				jump.tumpWin = Prefab<tk2dSprite>("Stump_win").gameObject;
				Child(jump.tumpWin.transform, "flag", typeof(tk2dSprite));
				Obj<BoyAnimation>("Boy", typeof(SkeletonAnimation)).tag = "boy";
				Obj<JumpBtn>("JumpBtn");
				break;
			case "Penguin":
				Obj<Grade>("Grade");
				Penguin penguins = Obj<Penguin>("Penguin");
				// Each button is named after the figures it stands for.
				penguins.LeftButton = Obj<tk2dUIItem>("girlPenguin");
				penguins.RightButton = Obj<tk2dUIItem>("boyPenguin");
				penguins.penguin = new SkeletonAnimation[5];
				for (int i = 0; i < 5; i++)
					penguins.penguin[i] = Obj<SkeletonAnimation>(i % 2 == 0 ? "girlPenguin" : "boyPenguin");
				break;
			case "SoapControl":
				Obj<SoapControl>("SoapControl");
				break;
			case "StackCake":
				StackCake cakes = Obj<StackCake>("StackCake");
				cakes.randomNum = new float[6];
				cakes.scale = new int[6];
				cakes.cake = Prefab<stackClick>("cake", typeof(tk2dSprite)).gameObject;
				Child(cakes.cake.transform, "scale", typeof(tk2dTextMesh));
				cakes.scole = Prefab<Renderer>("scole").gameObject;
				Child(cakes.scole.transform, "scale", typeof(tk2dTextMesh));
				break;
			case "GoldenFingers":
				Obj<Camera>("Main Camera").tag = "MainCamera";
				GoldenFingers fingers = Obj<GoldenFingers>("GoldenFingers");
				Obj<fingerClick>("Fingers", typeof(tk2dSprite));
				for (int i = 0; i < 5; i++)
					fingers.gaps[i] = Obj<fingerClick>("gap" + (i + 1), typeof(tk2dSprite)).GetComponent<tk2dSprite>();
				break;
			case "Loading":
				Obj<Loading>("Loading");
				break;
			case "ManualManager":
				Obj<ManualManager>("ManualManager");
				break;
			case "Demo":
				Obj<EasySDK>("EasySDK");
				Obj<Demo>("Demo");
				break;
		}
	}

	static FrogProp Prop(string name, PropType type)
	{
		FrogProp prop = Prefab<FrogProp>(name, typeof(tk2dSprite), typeof(Collider2D));
		prop.propType = type;
		return prop;
	}

	// A scene object, inactive until the scene is built; its other components come first.
	static T Obj<T>(string name, params Type[] others) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return Add<T>(go, others);
	}

	// An object kept out of the scene, copied by Instantiate or Spawn.
	static T Prefab<T>(string name, params Type[] others) where T : Component
	{
		return Add<T>(Host.Prefab(name), others);
	}

	static T Add<T>(GameObject go, Type[] others)
	{
		built.Add(go);
		foreach (Type type in others)
			go.AddComponent(type);
		return (T)(object)go.AddComponent(typeof(T));
	}

	static Component Child(Component parent, string name, Type type)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent(type);
	}

	// Fills every null public field (or array slot) of an engine or tk2d type with a blank placeholder:
	// a child named after the field, carrying the field's component type, or a renderer for a bare object.
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (type != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(type) && (type.Namespace == "UnityEngine" || type.Name.StartsWith("tk2d"))))
				continue;
			if (f.GetValue(c) is Array slots)
			{
				for (int i = 0; i < slots.Length; i++)
					if ((UnityEngine.Object)slots.GetValue(i) == null)
						slots.SetValue(Placeholder(c, f.Name + i, type), i);
			}
			else if (!f.FieldType.IsArray && (UnityEngine.Object)f.GetValue(c) == null)
				f.SetValue(c, Placeholder(c, f.Name, type));
		}
	}

	static object Placeholder(Component parent, string name, Type type)
	{
		Component c = Child(parent, name, typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) ? type : typeof(Renderer));
		return type == typeof(GameObject) ? c.gameObject : type == typeof(Transform) ? c.transform : (object)c;
	}
}
