// Test host: the engine's part for the tests. It starts each test in a new world and builds scene
// objects the way Unity loads a scene (inactive, fields set, then active).
using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	/// <summary>A new start of the game: a new world and the game's static state as at launch.
	/// PlayerPrefs come back from the file when one is set, as after a restart.</summary>
	public static void Restart()
	{
		Host.Reset();
		foreach (Assembly assembly in new[] { typeof(Button).Assembly, typeof(Host).Assembly })
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (!type.IsGenericTypeDefinition && !type.Name.StartsWith("<") && (type.Namespace == null || !type.Namespace.StartsWith("UnityEngine")))
				{
					ResetStatics(type);
				}
			}
		}
	}

	/// <summary>A first start on a new device: nothing saved.</summary>
	public static void Fresh()
	{
		Host.PlayerPrefsFile = null;
		Restart();
		PlayerPrefs.DeleteAll();
	}

	// Statics back to their defaults, then the type's initializer run again (reflection's Invoke does not
	// run an initializer twice, so it is called through a small dynamic method).
	static void ResetStatics(Type type)
	{
		foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (!field.IsLiteral && !field.IsInitOnly)
			{
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
		}
		if (type.TypeInitializer != null)
		{
			DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = init.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			init.Invoke(null, null);
		}
	}

	/// <summary>An inactive object with these components: set their fields, then call Activate.</summary>
	public static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		return go;
	}

	public static GameObject Activate(GameObject go)
	{
		go.SetActive(true);
		return go;
	}

	/// <summary>A main camera at (0, 0, -10) looking along +z.</summary>
	public static Camera MainCamera()
	{
		GameObject go = Make("Main Camera", typeof(Camera));
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		return Activate(go).GetComponent<Camera>();
	}

	/// <summary>A touch that begins and ends on the object, seen through the camera.</summary>
	public static void Tap(GameObject target, Camera camera = null)
	{
		Host.Tap((camera ?? Camera.main).WorldToScreenPoint(target.transform.position));
	}

	public static bool Logged(string text)
	{
		return Host.Log.Exists(line => line.Contains(text));
	}
}
