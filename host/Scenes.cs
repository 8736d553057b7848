// The start's scene building: what Unity's scene files would hold. A scene gets its cc<Name>
// component (or a plain ccScene); public fields still null get blank objects of their type, as
// the editor would have filled them; the tables in Scenes.*.cs add only what the code needs beyond
// that. No game rule lives here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	private static readonly List<GameObject> _persistent = new List<GameObject>();

	/// <summary>Fields typed by a base class hold one of its concrete classes in the scenes.</summary>
	private static readonly Dictionary<Type, Type> _concrete = new Dictionary<Type, Type>
	{
		{ typeof(ccTransformBase), typeof(ccTranslateTransform) },
	};

	/// <summary>Builds the first scene with the game's persistent objects.</summary>
	public static void Start()
	{
		Engine.SceneBuilder = Build;
		_persistent.Clear();
		Application.loadedLevelName = "SplashScene";
		Build("SplashScene");
	}

	public static void Build(string name)
	{
		Console.WriteLine("== " + name + " ==");
		var root = new GameObject(name);
		root.SetActive(false);
		// The transition blinds wake before the scene, which may leave from its Awake (Unity's script execution order).
		var blinds = root.AddComponent<ccBlinds>();
		string typeName = "cc" + (name.Contains("_") ? name.Substring(0, name.LastIndexOf('_')) : name);
		var type = typeof(ccScene).Assembly.GetType(typeName);
		var scene = (ccScene)root.AddComponent(type != null && typeof(ccScene).IsAssignableFrom(type) ? type : typeof(ccScene));
		scene.Transition = blinds;
		var table = typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic);
		if (table != null) table.Invoke(null, new object[] { root, scene });
		foreach (var go in _persistent.Where(p => !p.activeSelf).ToList()) { FillTree(go, scene); go.SetActive(true); }
		FillTree(root, scene);
		root.SetActive(true);
	}

	/// <summary>An object of the game kept across scenes, built inactive and filled with the scene.</summary>
	public static T Persistent<T>(string name) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		_persistent.Add(go);
		return go.AddComponent<T>();
	}

	/// <summary>A child object with the given components (still inactive until its scene is activated).</summary>
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name, typeof(T)).GetComponent<T>();
	}

	#region Blank objects

	private static void FillTree(GameObject root, ccScene scene)
	{
		foreach (var c in root.GetComponentsInChildrenAll()) Fill(c, scene, 0);
	}

	private static IEnumerable<Component> GetComponentsInChildrenAll(this GameObject go)
	{
		var list = go.GetComponents<Component>().ToList();
		foreach (Transform child in go.transform) list.AddRange(child.gameObject.GetComponentsInChildrenAll());
		return list;
	}

	/// <summary>Gives each serialized field that is still null what Unity's deserialization would.</summary>
	private static void Fill(object target, ccScene scene, int depth)
	{
		var owner = target as Component;
		for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
		{
			if (t.Assembly != typeof(ccScene).Assembly && !(target is UnityEngine.Object)) break;
			foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsLiteral || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
				if (f.GetCustomAttribute<NonSerializedAttribute>() != null || f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
				var value = f.GetValue(target);
				if (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null) continue;
				var blank = Blank(f.FieldType, f.Name, owner, scene, depth);
				if (blank != null) f.SetValue(target, blank);
			}
		}
	}

	private static object Blank(Type type, string name, Component owner, ccScene scene, int depth)
	{
		if (type == typeof(string)) return "";
		if (type.IsArray)
		{
			// An array of objects gets one blank element; the tables set the lengths the code needs.
			var element = type.GetElementType();
			var one = typeof(UnityEngine.Object).IsAssignableFrom(element) ? Blank(element, name, owner, scene, depth) : null;
			var array = Array.CreateInstance(element, one == null ? 0 : 1);
			if (one != null) array.SetValue(one, 0);
			return array;
		}
		Type concrete;
		if (_concrete.TryGetValue(type, out concrete)) type = concrete;
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
		if (typeof(Component).IsAssignableFrom(type))
		{
			if (type.IsAbstract || type == typeof(Component) || depth > 3 || owner == null) return null;
			if (type.IsInstanceOfType(scene)) return scene;
			var kept = type == typeof(Transform) ? null : _persistent.Select(p => p.GetComponent(type)).FirstOrDefault(c => c != null);
			if (kept != null) return kept;
			var go = Child(owner.gameObject, name);
			var c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
			Fill(c, scene, depth + 1);
			return c;
		}
		if (type == typeof(GameObject)) return owner == null ? null : Child(owner.gameObject, name);
		if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !type.IsAbstract)
		{
			var o = Activator.CreateInstance(type, true);
			Fill(o, scene, depth + 1);
			return o;
		}
		if (type.IsClass && type.GetCustomAttribute<SerializableAttribute>() != null && type.GetConstructor(Type.EmptyTypes) != null)
		{
			var o = Activator.CreateInstance(type);
			Fill(o, scene, depth + 1);
			return o;
		}
		return null;
	}

	#endregion

	#region Player input

	private static IEnumerable<MonoBehaviour> Live()
	{
		return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();
	}

	/// <summary>Calls the public handler on the first live object that has it, as a button's onClick would; "Object.Handler" picks the object by name.</summary>
	public static bool Press(string handler)
	{
		string owner = handler.Contains('.') ? handler.Substring(0, handler.LastIndexOf('.')) : null;
		handler = handler.Substring(handler.LastIndexOf('.') + 1);
		foreach (var mb in Live().Where(m => owner == null || m.name == owner).OrderBy(m => m.transform.root.gameObject.name == Application.loadedLevelName ? 0 : 1))
		{
			var m = mb.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
			if (m == null) continue;
			// As in Unity, an exception in a handler is logged and the game goes on.
			try { m.Invoke(mb, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}
		return false;
	}

	public static void TypeText(string text)
	{
		var input = UnityEngine.Object.FindObjectOfType<UIInput>();
		if (input != null) input.value = text;
		else Console.WriteLine("no input field in " + Application.loadedLevelName);
	}

	/// <summary>Holds a key for some frames; its first frame also sends OnKey, as NGUI's UICamera does.</summary>
	public static void Key(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		foreach (var mb in Live().ToList()) Engine.Call(mb, "OnKey", key);
		Engine.RunFrames(frames);
		Input.SetKey(key, false);
	}

	/// <summary>Prints the scene's name and the text of each label in it that is on screen (not shrunk to nothing).</summary>
	public static void Show()
	{
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (var label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			var scale = label.transform.lossyScale;
			if (!string.IsNullOrEmpty(label.text) && scale.x != 0 && scale.y != 0) Console.WriteLine("  " + label.name + ": " + label.text);
		}
	}

	public static void Quit()
	{
		foreach (var mb in Live().ToList()) Engine.Call(mb, "OnApplicationQuit");
		PlayerPrefs.Save();
	}

	#endregion
}
