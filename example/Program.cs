// The example host: plays the engine's part. It registers the scenes, starts at scene 0, runs the
// frame loop and reads the player's actions from standard input, one a line; it prints what a
// player would notice.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const float Frame = 1f / 30f;

	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.File = Environment.GetEnvironmentVariable("PETS_PREFS") ?? "pets.prefs";
		Scenes.RegisterAll();
		Engine.Notice += line => Console.WriteLine("  " + line);
		Engine.LoadNow(IntroScene.Name);
		Engine.Run(3f, Frame);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { Act(line); }
			catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e).Message); }
		}
	}

	/// <summary>Carries out one action of the player, then lets a frame pass.</summary>
	public static void Act(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "wait": WWW.Settle(); Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture), Frame); return;
			case "enter": case "exit": Engine.Trigger(Pet(), Target(w[1], Pet().transform.position).gameObject, w[0] == "enter"); break;
			case "move": TCKInput.SetAxis("Joystick0", F(w[1]), F(w[2])); break;
			case "where": Where(); return;
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "tap": Engine.Tap(w.Length > 2 ? new Vector2(F(w[1]), F(w[2])) : new Vector2(Screen.width / 2, Screen.height / 2)); break;
			case "hold": Engine.Hold(new Vector2(F(w[1]), F(w[2]))); break;
			case "release": Engine.Hold(null); break;
			case "answer": AndroidDialog.Answer(w[1].ToLower() == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO); break;
			case "type": Type(w[1], string.Join(" ", w.Skip(2))); break;
			case "cloud": PhotonNetwork.unreachable = w[1] == "off"; PhotonNetwork.serverFull = w[1] == "full"; break;
			case "join": OtherPlayer.Join(w[1], w[2]); break;
			case "as": OtherPlayer.As(w[1], w[2], string.Join(" ", w.Skip(3))); break;
			default: Press(w[0], w.Length > 1 ? string.Join(" ", w.Skip(1)) : null); break;
		}
		Engine.Step(Frame);
	}

	/// <summary>Where the pet, the camera and the things the player watches move are: each other
	/// object with a Rigidbody or a CharacterController, each obstacle up to 8 ahead of the pet
	/// along z, and minigame 1's arrow's heading.</summary>
	static void Where()
	{
		GameObject pet = Pet();
		Console.WriteLine("  pet " + pet.name + " at " + pet.transform.position);
		if (Camera.main != null) Console.WriteLine("  camera at " + Camera.main.transform.position);
		foreach (GameObject go in Engine.objects.Where(o => o != pet && o.activeInHierarchy && (o.GetComponent<Rigidbody>() != null || o.GetComponent<CharacterController>() != null)))
			Console.WriteLine("  " + go.name + " at " + go.transform.position);
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Obstacle").Where(o => o.transform.position.z - pet.transform.position.z is float dz && dz >= 0 && dz <= 8))
			Console.WriteLine("  " + go.name + " at " + go.transform.position);
		if (Builder.Find<Minigame_1_Arrow>() is Minigame_1_Arrow arrow) Console.WriteLine("  arrow heading " + Mathf.RoundToInt(arrow.transform.eulerAngles.y));
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>The player's pet: the scene's object tagged "Player" that is not a bot or a shop dummy.</summary>
	public static GameObject Pet() =>
		(GameObject.FindGameObjectsWithTag("Player").FirstOrDefault(p => p.GetComponent<PhotonView>() is PhotonView v ? v.isMine : p.GetComponent<PetInit>() != null)
		?? GameObject.FindGameObjectWithTag("Player")) ?? throw new InvalidOperationException("no pet in the scene");

	/// <summary>The scene's object holding that script: the first built, or the nearest to a point.</summary>
	static Component Target(string className, Vector3? near = null)
	{
		System.Type t = Builder.ScriptType(className) ?? throw new ArgumentException("no script " + className);
		return Builder.All(t).OrderBy(c => near == null ? 0f : Vector3.Distance(c.transform.position, near.Value)).FirstOrDefault()
			?? throw new InvalidOperationException(className + " is not in the scene");
	}

	/// <summary>A button press: Class.Method with an optional int or text argument.</summary>
	public static void Press(string target, string arg)
	{
		int dot = target.LastIndexOf('.');
		if (dot < 0) throw new ArgumentException("unknown action " + target);
		Component c = Target(target.Substring(0, dot));
		string name = target.Substring(dot + 1);
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1))
			?? throw new ArgumentException("no button " + target);
		object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
		m.Invoke(m.IsStatic ? null : c, args);
	}

	/// <summary>Types text into an input field held by a script: Class.field text.</summary>
	static void Type(string target, string text)
	{
		int dot = target.LastIndexOf('.');
		Component c = Target(target.Substring(0, dot));
		var field = (InputField)c.GetType().GetField(target.Substring(dot + 1)).GetValue(c);
		field.text = text;
	}
}
