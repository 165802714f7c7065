// The pet prefabs the scripts load from Prefabs/: the pet with its bones, renderer, controller
// and sound, tagged "Player", in its offline and online (PhotonView) forms, and the bot.
using System;
using UnityEngine;
using UnityEngine.AI;

public static class Prefabs
{
	public static void Register()
	{
		foreach (string race in new[] { "Cat", "Dog" })
		{
			string r = race;
			Engine.RegisterPrefab("Prefabs/" + r + "_Prefab", () => Pet(r, r + "_Prefab", typeof(PetInit)));
			Engine.RegisterPrefab("Prefabs/" + r + "_Prefab_OnLine", () => OnlinePet(r));
			Engine.RegisterPrefab("Prefabs/" + r + "_Prefab_Bot", () => Bot(r));
		}
		// Trails carry particles, which the pets switch on and off.
		for (int i = 0; i < 10; i++)
		{
			int n = i;
			Engine.RegisterPrefab("Prefabs/Trails/Trail_" + n, () => Builder.Obj("Trail_" + n, typeof(ParticleSystem)));
		}
	}

	/// <summary>A pet with the bone paths PetInit, PetInitBot, PetInitDummy, RandomPet and
	/// MultiplayerPet_Init look up ("cu_cat_…" for cats, "cu_puppy_…" for dogs).</summary>
	public static GameObject Pet(string race, string name, params Type[] scripts)
	{
		GameObject pet = Model(name, race, typeof(CharacterController), typeof(Animator), typeof(AudioSource));
		pet.tag = "Player";
		foreach (Type t in scripts) pet.AddComponent(t);
		return pet;
	}

	/// <summary>A pet model of the race's rig with its body renderer and the given components.</summary>
	public static GameObject Model(string name, string race, params Type[] components)
	{
		GameObject pet = Builder.Obj(name, components);
		Bones(pet.transform, race);
		Builder.Obj("Body", typeof(SkinnedMeshRenderer)).transform.SetParent(pet.transform, false);
		return pet;
	}

	public static void Bones(Transform root, string race)
	{
		string b = race == "Cat" ? "cu_cat_" : "cu_puppy_";
		Transform spine1 = Child(Child(root, b + "spine"), b + "spine1");
		Child(spine1, "spineSlot");
		Transform head = Child(Child(Child(Child(spine1, b + "spine2"), b + "neck0"), b + "neck1"), b + "head");
		Child(head, "headSlot");
		Child(head, "eyesSlot");
	}

	static Transform Child(Transform parent, string name)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent, false);
		return t;
	}

	/// <summary>Minigame 3's racer: its race set in the inspector, untagged (the finish line takes
	/// any "Player" for the player's pet).</summary>
	static GameObject Bot(string race)
	{
		GameObject bot = Pet(race, race + "_Prefab_Bot", typeof(PetInitBot));
		bot.tag = "Untagged";
		bot.GetComponent<PetInitBot>().petRace = race;
		return bot;
	}

	static GameObject OnlinePet(string race)
	{
		GameObject pet = Pet(race, race + "_Prefab_OnLine", typeof(PhotonView), typeof(MultiplayerPet_Init));
		GameObject label = Builder.Obj("Name", typeof(TextMesh));
		label.transform.SetParent(pet.transform, false);
		GameObject emotion = Builder.Obj("Emotion", typeof(MeshRenderer));
		emotion.transform.SetParent(pet.transform, false);
		var init = pet.GetComponent<MultiplayerPet_Init>();
		init.emotion = emotion;
		init.nameTextMesh = label.GetComponent<TextMesh>();
		init.petSound = new[] { new AudioClip { name = "Meow" }, new AudioClip { name = "Bark" }, new AudioClip { name = "Attack" }, new AudioClip { name = "Attack" } };
		return pet;
	}
}
