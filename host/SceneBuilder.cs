using System;
using UnityEngine;

/// <summary>
/// Builds the scene Unity would load: a GameObject carrying SceneManager, whose inspector fields
/// hold blank placeholders (no art) with the named children and components the game looks up
/// (DATA.md §3). Each placeholder is named after the game's own name for it.
/// </summary>
public static class SceneBuilder
{
	public const int c_FixWidth = 640;
	public const int c_FixHeight = 1136;

	/// <summary>Makes the scene's SceneManager object and wakes it, as a loaded scene does.</summary>
	public static SceneManager Build()
	{
		Engine.MakingAssets = true;
		GameObject root = new GameObject("SceneManager");
		SceneManager scene = root.AddComponent<SceneManager>();
		scene.m_FixWidth = c_FixWidth;
		scene.m_FixHeight = c_FixHeight;
		scene.m_IsPortrait = false;
		scene.m_Font = new Font[(int)SceneManager.eFont.Max];
		for (int i = 0; i < scene.m_Font.Length; i++) {
			scene.m_Font[i] = new Font { name = ((SceneManager.eFont)i).ToString(), material = new Material { name = "font" } };
		}
		scene.m_Chara = Many(CharacterManager.m_CharacterName.Length, i => Character(CharacterManager.m_CharacterName[i]));
		scene.m_Item = Many(ItemManager.m_ItemName.Length, i => Item(ItemManager.m_ItemName[i]));
		scene.m_Bg = Many(BackGroundManager.m_BackGroundName.Length, i => Background(BackGroundManager.m_BackGroundName[i]));
		scene.m_Accessory = Many((int)BackGroundManager.eAccID.Max, i => Make.Child(null, ((BackGroundManager.eAccID)i).ToString()));
		// Swing clips 0..17 (left and right per bonsai level), the leaf sway 18 and the room 19.
		scene.m_BgAnimation = new Animation[20];
		for (int i = 0; i < scene.m_BgAnimation.Length; i++) {
			GameObject holder = Make.Child(null, "bg_anim" + i);
			scene.m_BgAnimation[i] = Make.Anim(holder, false, ("bg_anim" + i, 1.0f));
		}
		// The one motion clip the data's motion script plays on a character (second-long, once).
		scene.m_CharaAnimation = new Animation[] { Make.Anim(Make.Child(null, "chara_anim0"), false, ("chara_anim0", 1.0f)) };
		scene.m_ItemAnimation = new Animation[0];
		scene.m_UI = UiPlaceholders.Build();
		scene.m_Ad = AdManager();
		scene.m_SE = Clips(typeof(SoundManager.eSE), (int)SoundManager.eSE.Max, 1.0f);
		scene.m_BGM = new AudioClip[(int)SoundManager.eBGM.Max];
		for (int i = 0; i < (int)SoundManager.eBGM.KO_JINGLE_START; i++) {
			scene.m_BGM[i] = Clip(((SoundManager.eBGM)i).ToString(), 60.0f);
		}
		for (int i = 0; i < (int)SoundManager.eJINGLE.Max; i++) {
			scene.m_BGM[(int)SoundManager.eBGM.KO_JINGLE_START + i] = Clip(((SoundManager.eJINGLE)i).ToString(), 3.0f);
		}
		scene.m_JINGLE = new AudioClip[0];
		scene.m_Tex2D = new Texture2D[0];
		Engine.MakingAssets = false;
		Engine.AddToScene(root);
		return scene;
	}

	static GameObject[] Many(int count, Func<int, GameObject> make)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++) list[i] = make(i);
		return list;
	}

	/// <summary>
	/// A character: its body (a skinned renderer the game puts its tap box on, turned so that the
	/// box's local z stands up, as an imported model is) and the appear clip "anim" that plays
	/// when it is made.
	/// </summary>
	static GameObject Character(string name)
	{
		GameObject root = Make.Child(null, name);
		GameObject body = Make.Child(root, name + "_body");
		body.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
		body.AddComponent<SkinnedMeshRenderer>();
		Make.Anim(root, true, ("anim", 1.0f));
		return root;
	}

	/// <summary>An effect: a particle emitter turned as Unity makes one (so its flat tap box faces the camera).</summary>
	static GameObject Item(string name)
	{
		GameObject root = Make.Child(null, name);
		GameObject particle = Make.Child(root, name + "_particle");
		particle.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
		particle.AddComponent<ParticleSystem>();
		particle.AddComponent<MeshRenderer>();
		return root;
	}

	/// <summary>
	/// A sky, room or bonsai. A bonsai carries an Animation for its swings and a hidden
	/// "_atari_1" mesh that the game turns into the tree's tap collider: its trunk, a column up
	/// through the tree, which hides a Galviro only when it stands right behind it.
	/// </summary>
	static GameObject Background(string name)
	{
		GameObject root = Make.Child(null, name);
		GameObject model = Make.Child(root, name + "_model");
		model.AddComponent<MeshRenderer>();
		if (name.StartsWith("bonsai") || name.StartsWith("tree")) {
			model.AddComponent<Animation>();
			GameObject atari = Make.Child(root, name + "_atari_1");
			atari.AddComponent<MeshRenderer>();
			Mesh mesh = new Mesh { name = name + "_atari" };
			mesh.vertices = new Vector3[] { new Vector3(-6f, 0f, -6f), new Vector3(6f, 210f, 6f) };
			mesh.RecalculateBounds();
			atari.AddComponent<MeshFilter>().sharedMesh = mesh;
		}
		return root;
	}

	/// <summary>The ad manager with its ad objects: AdMob, nend (banner and icon), the Melletia banner and icon.</summary>
	static GameObject AdManager()
	{
		GameObject admob = Make.Child(null, "AndroidAdMob");
		GameObject nendBanner = Make.Child(null, "NendAdBanner");
		nendBanner.AddComponent<NendAdBanner>();
		GameObject nendIcon = Make.Child(null, "NendAdIcon");
		nendIcon.AddComponent<NendAdIcon>();
		GameObject nend = Make.Child(null, "NendManager");
		NendManager nm = nend.AddComponent<NendManager>();
		nm.BannerPrefab = nendBanner;
		nm.IconPrefab = nendIcon;
		GameObject banner = Make.Child(null, "MelletiaBannerView");
		banner.AddComponent<MelletiaAd>();
		banner.AddComponent<MelletiaBannerView>();
		GameObject icon = Make.Child(null, "MelletiaIcon");
		icon.AddComponent<MelletiaIcon>();
		GameObject root = Make.Child(null, "GalviroAdManager");
		GalviroAdManager ad = root.AddComponent<GalviroAdManager>();
		ad.m_AndroidAdMob = admob;
		ad.m_NAd = nend;
		ad.m_Ad = banner;
		ad.m_IconAd = icon;
		return root;
	}

	static AudioClip[] Clips(Type names, int count, float seconds)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Clip(Enum.GetName(names, i) ?? ("clip" + i), seconds);
		return clips;
	}

	/// <summary>A silent clip: a blank sound of the given length.</summary>
	static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);
	}
}
