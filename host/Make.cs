using UnityEngine;

/// <summary>
/// Small builders for the scene's blank placeholders (made while Engine.MakingAssets is on, so
/// they stay out of the scene and are only copied by the game): GUITexture children placed as Unity's legacy GUI places them, and
/// Animations with named clips of a given length.
/// </summary>
public static class Make
{
	/// <summary>A child object under parent (or a root when parent is null).</summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A GUITexture child: at (dx, dy) in viewport units from the UI's centre, w by h pixels of the
	/// game's fixed layout, with a blank texture named after the child.
	/// </summary>
	public static GUITexture Gui(GameObject parent, string name, float dx, float dy, float w, float h)
	{
		GameObject go = Child(parent, name);
		go.transform.localPosition = new Vector3(0.5f + dx, 0.5f + dy, 0f);
		go.transform.localScale = new Vector3(0f, 0f, 1f);
		GUITexture tex = go.AddComponent<GUITexture>();
		tex.pixelInset = new Rect(-w / 2f, -h / 2f, w, h);
		tex.texture = new Texture2D((int)w, (int)h) { name = name };
		return tex;
	}

	/// <summary>An Animation on go holding clips (name, seconds); the first is its default clip.</summary>
	public static Animation Anim(GameObject go, bool playAutomatically, params (string name, float seconds)[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		anim.playAutomatically = playAutomatically;
		foreach ((string name, float seconds) c in clips) {
			AnimationClip clip = new AnimationClip { name = c.name, length = c.seconds };
			if (anim.clip == null) anim.clip = clip;
			anim.AddClip(clip, c.name);
		}
		return anim;
	}
}
