// Builds the blank UI placeholders of the scene: SceneManager.m_UI, one root per UIManager.eUIID
// (named after it) holding the GUITexture children, Animation and Animator that UIManager and
// SceneManager look up by name, plus the fader at SceneManager.eTypeUI.ImageFader. No art: each
// child is a blank texture laid out in the game's fixed 640x1136 portrait layout.
// Offsets are viewport units from the UI's centre (where the game's SetPosition puts it).
using UnityEngine;
using ID = UIManager.eUIID;

public static class UiPlaceholders
{
	public static GameObject[] Build()
	{
		GameObject[] ui = new GameObject[(int)ID.Max + 1];
		// UI_None1..4 ("None" in m_BackGroundName) are never made by the game: they stay null.
		for (ID id = 0; id < ID.Max; id++) {
			if (UIManager.m_BackGroundName[(int)id] != "None") ui[(int)id] = Make.Child(null, id.ToString());
		}
		GameObject U(ID id) { return ui[(int)id]; }

		// Title: the logo tree (English texture swap) and "start", which the Title state blinks.
		Make.Gui(U(ID.UI00LY0000_TITLE), "tree", 0f, 0.12f, 480, 480);
		Make.Gui(U(ID.UI00LY0000_TITLE), "start", 0f, -0.25f, 360, 80);
		// The four menu buttons along the bottom (ButtonShop/Farm/Book/Tutorial tap "btn").
		foreach (ID id in new[] { ID.UI01LY0000_BTNSHOP, ID.UI01LY0001_BTNFARM, ID.UI01LY0002_BTNBOOK, ID.UI01LY0003_BTNTUTORIAL }) {
			Make.Gui(U(id), "btn", 0f, 0f, 250, 160);
		}
		// Sold-out mark laid over a shop item ("btn" gets the English texture).
		Make.Gui(U(ID.UI05LY0004_SOLD), "btn", 0f, 0f, 140, 140);
		// Point plate: six digits num0..num5 (KpPlate state), right of the level plate.
		Make.Gui(U(ID.UI03LY0000_KPPLATE), "plate", 0.2f, 0f, 240, 60);
		Digits(U(ID.UI03LY0000_KPPLATE), "num", 6, 0.0875f, 0.045f, 0f, 26, 40);
		// Bonsai level plate: two digits num0, num1 (Lvplate state); "plate" gets the English texture.
		Make.Gui(U(ID.UI04LY0000_LVPLATE), "plate", -0.2f, 0f, 160, 60);
		Digits(U(ID.UI04LY0000_LVPLATE), "num", 2, -0.17f, 0.045f, 0f, 26, 40);
		// Header/footer band (index 0 is drawn flipped at the top, index 1 at the bottom).
		Make.Gui(U(ID.UI04LY0001_FOOTER), "footer", 0f, -0.4f, 640, 220);
		// Shop background.
		Make.Gui(U(ID.UI04LY0002_SHOPBG), "bg", 0f, 0f, 640, 1136);
		// Bonsai shelf heading and the "restore" purchases button (ShopRestoreItem).
		Make.Gui(U(ID.UI04LY0003_SHOPBONSAI), "midashi", 0f, 0.13f, 300, 50);
		Make.Gui(U(ID.UI04LY0003_SHOPBONSAI), "restore", 0.37f, 0.13f, 150, 60);
		// Consumables shelf heading.
		Make.Gui(U(ID.UI04LY0004_SHOPSHOMOHIN), "midashi", 0f, 0.13f, 300, 50);
		// Lock mark laid over a locked shop item.
		Make.Gui(U(ID.UI05LY0000_LOCK), "lock", 0f, 0f, 100, 100);
		// Shop item: the item button "btn" (SetItemTex, Shop* states) and its English label "EN".
		Make.Gui(U(ID.UI05LY0001_SHOPITEM), "btn", 0f, 0f, 140, 140);
		Make.Gui(U(ID.UI05LY0001_SHOPITEM), "EN", 0f, -0.045f, 140, 36);
		// Sound volumes: rows vol_SE, vol_BGM, vol_Master, each with btnL (volume 0), the drag area
		// "coli" over the "bar" (295 px at full volume, shrinking from its left end), btnR (volume 1).
		string[] rows = { "vol_SE", "vol_BGM", "vol_Master" };
		for (int i = 0; i < rows.Length; i++) {
			GameObject row = Make.Child(U(ID.UI06LY0007_SOUNDVOL), rows[i]);
			float dy = 0.2f - 0.12f * i;
			Make.Gui(row, "btnL", -0.38f, dy, 90, 70);
			Make.Gui(row, "coli", 0f, dy, 320, 70);
			Make.Gui(row, "bar", 0f, dy, UIManager.c_SoundGaugeMax, 30);
			Make.Gui(row, "btnR", 0.38f, dy, 90, 70);
		}
		// Book completion percent: three digits num0..num2 (Per state); "plate" gets the English texture.
		Make.Gui(U(ID.UI06LY0001_PER), "plate", -0.26f, 0f, 200, 60);
		Digits(U(ID.UI06LY0001_PER), "num", 3, -0.28f, 0.045f, 0f, 26, 40);
		// "More" button on the title (ButtonMore) and the review button (ButtonReview; never made).
		Make.Gui(U(ID.UI00LY0001_BTNMORE), "btn", 0f, 0f, 240, 100);
		Make.Gui(U(ID.UI00LY0002_BTNREVIEW), "btn", 0f, 0f, 240, 100);
		// Dialog window: "page" and the buttons btn_yes, btn_ok, btn_no side by side.
		Make.Gui(U(ID.UI00LY0004_WINDOW), "page", 0f, 0f, 600, 600);
		Make.Gui(U(ID.UI00LY0004_WINDOW), "btn_yes", -0.25f, -0.22f, 150, 80);
		Make.Gui(U(ID.UI00LY0004_WINDOW), "btn_ok", 0f, -0.22f, 150, 80);
		Make.Gui(U(ID.UI00LY0004_WINDOW), "btn_no", 0.25f, -0.22f, 150, 80);
		// Wallpaper page: 8 thumbnails "01".."08" in a 4x2 grid, each a "btn" with a "lock" on it
		// (SelectWallPaper); the NEW marks (SceneManager_DescriptionPages.cs:288) sit at their top right corners.
		for (int i = 0; i < 8; i++) {
			GameObject slot = Make.Child(U(ID.UI06LY0008_DL), (i + 1).ToString("00"));
			float dx = -0.295f + 0.22f * (i % 4), dy = 0.07f - 0.145f * (i / 4);
			Make.Gui(slot, "btn", dx, dy, 120, 150);
			Make.Gui(slot, "lock", dx, dy, 60, 60);
		}
		// Large description menu button (Description* states tap "btn"); six are stacked.
		Make.Gui(U(ID.UI00LY0003_BTNLARGE), "btn", 0f, 0f, 480, 120);
		// Image box of a text's <img> tag (SetImage sizes "box" from its texture).
		Make.Gui(U(ID.UI00LY0005_BOX), "box", 0f, 0f, 100, 100);
		// Zoom control at the left: btn0 (zoom in) above, the drag area "coli" over the "bar"
		// (340 px at full zoom-out, growing from its bottom), btn1 (zoom out) below.
		Make.Gui(U(ID.UI02LY0002_BTNZOOM), "btn0", 0f, 0.32f, 80, 80);
		Make.Gui(U(ID.UI02LY0002_BTNZOOM), "coli", 0f, 0.12f, 80, 360);
		Make.Gui(U(ID.UI02LY0002_BTNZOOM), "bar", 0f, 0.12f, 24, UIManager.c_ZoomGaugeMax);
		Make.Gui(U(ID.UI02LY0002_BTNZOOM), "btn1", 0f, -0.08f, 80, 80);
		// Wallpaper preview "wp" (SetDispWallPaper).
		Make.Gui(U(ID.UI06LY0009_DLWP), "wp", 0f, 0.08f, 240, 400);
		// Book completed window with its OK button (Complete2).
		Make.Gui(U(ID.UI06LY0010_COMPWIN), "page", 0f, 0f, 560, 500);
		Make.Gui(U(ID.UI06LY0010_COMPWIN), "btn_ok", 0f, -0.15f, 180, 80);
		// Echo book info at the top (EchoBook state): the plate "info", the window "windowSideNull/bg"
		// and its bottom edge "windowTX/windowBtm" (tapping any opens/closes it with the clips
		// zukanInfo_open/close), name or nameCLOSE, book number num0..2, level numLV or numMax,
		// caught count num10..12 and points num20..25.
		GameObject info = U(ID.UI06LY0003_ZUKANINFO);
		Make.Gui(info, "info", 0f, 0.035f, 600, 100);
		Make.Gui(Make.Child(info, "windowSideNull"), "bg", 0f, -0.04f, 600, 60);
		Make.Gui(Make.Child(info, "windowTX"), "windowBtm", 0f, -0.09f, 600, 40);
		Make.Gui(info, "nameCLOSE", -0.05f, 0.05f, 300, 40);
		Make.Gui(info, "name", -0.05f, 0.05f, 300, 40);
		Digits(info, "num", 3, -0.4f, 0.03f, 0.05f, 18, 30);
		Make.Gui(info, "numLV", 0.32f, 0.05f, 24, 30);
		Make.Gui(info, "numMax", 0.32f, 0.05f, 60, 30);
		Digits(info, "num1", 3, 0.05f, 0.03f, 0.015f, 18, 30);
		Digits(info, "num2", 6, 0.2f, 0.03f, 0.015f, 18, 30);
		Make.Anim(info, false, ("zukanInfo_open", 0.5f), ("zukanInfo_close", 0.5f));
		// Backdrop behind the echo book's character.
		Make.Gui(U(ID.UI06LY0004_CHARABG), "bg", 0f, 0f, 640, 500);
		// Heading of a description page.
		Make.Gui(U(ID.UI08LY0000_MIDASHI), "midashi", 0f, 0f, 500, 80);
		// Microphone indicator: one of eye (listening), play, stay (waiting), x (no voice).
		foreach (string n in new[] { "eye", "play", "stay", "x" }) Make.Gui(U(ID.UI06LY0006_MIC), n, 0f, 0f, 100, 100);
		// NEW badge.
		Make.Gui(U(ID.UI06LY0005_NEW), "new", 0f, 0f, 120, 60);
		// Price under a shop item: currency mark "onpu" and digits num20..num25 (SetItemPrice).
		Make.Gui(U(ID.UI05LY0002_PRICE), "onpu", -0.1f, 0f, 28, 28);
		Digits(U(ID.UI05LY0002_PRICE), "num2", 6, -0.06f, 0.027f, 0f, 16, 26);
		// Kodama count at the top right (AppearanceInformation): "plate"; before any appears "last"
		// with the minutes num3 num4 and the skip-ad "btn"; after, "pop", "new" and num0 num1 num2.
		GameObject kn = U(ID.UI09LY0000_KODAMANUM);
		Make.Gui(kn, "plate", -0.08f, 0f, 200, 110);
		Make.Gui(kn, "last", -0.08f, 0.03f, 160, 28);
		Make.Gui(kn, "pop", -0.08f, 0.03f, 160, 28);
		Make.Gui(kn, "new", 0f, 0.065f, 70, 28);
		Digits(kn, "num", 3, -0.125f, 0.045f, -0.02f, 26, 40);
		Make.Gui(kn, "num3", -0.1f, -0.02f, 26, 40);
		Make.Gui(kn, "num4", -0.06f, -0.02f, 26, 40);
		Make.Gui(kn, "btn", -0.08f, -0.1f, 180, 70);
		// Black screen.
		Make.Gui(U(ID.UI00LY0006_BLACK), "black", 0f, 0f, 640, 1136);
		// Tutorial window with its OK button (TutorialOK).
		Make.Gui(U(ID.UI10LY0000_WINDOW), "page", 0f, 0f, 560, 300);
		Make.Gui(U(ID.UI10LY0000_WINDOW), "btn_ok", 0f, -0.08f, 180, 70);
		// Tutorial hands: turn the bonsai, catch a kodama.
		Make.Gui(U(ID.UI10LY0001_HANDROLL), "hand", 0f, 0f, 120, 120);
		Make.Gui(U(ID.UI10LY0002_HANDGET), "hand", 0f, 0f, 120, 120);
		// Kodama caught / levelled up cards (the two share one key name in UIManager).
		Card(U(ID.UI11LY0000_CATCH));
		Card(U(ID.UI11LY0000_KLVUP));
		// Message window under a card.
		Make.Gui(U(ID.UI11LY0001_WINDOW), "page", 0f, -0.25f, 560, 220);
		// Bonsai level up: "lvup" and "text", and the Animator IsAnimEnd waits on.
		Make.Gui(U(ID.UI12LY0000_BONLVUP), "lvup", 0f, 0f, 480, 120);
		Make.Gui(U(ID.UI12LY0000_BONLVUP), "text", 0f, -0.08f, 400, 60);
		U(ID.UI12LY0000_BONLVUP).AddComponent<Animator>();
		// Notes gained: num0 (the plus sign) then num1..num6 (SetGetOnpuNum), in this order.
		Digits(U(ID.UI12LY0002_GETONPU), "num", 7, -0.12f, 0.04f, 0f, 24, 36);

		// The fader (FadeManager.cs:31): one GUITexture covering the whole screen; FadeManager puts
		// the root at the screen's centre.
		GameObject fader = Make.Child(null, SceneManager.eTypeUI.ImageFader.ToString());
		GameObject cover = Make.Child(fader, "fader");
		cover.transform.localScale = new Vector3(1f, 1f, 1f);
		cover.AddComponent<GUITexture>().texture = new Texture2D(4, 4) { name = "fader" };
		ui[(int)SceneManager.eTypeUI.ImageFader] = fader;

		return ui;
	}

	/// <summary>Digits prefix+0 .. prefix+(count-1) in a row from dx, step apart.</summary>
	static void Digits(GameObject parent, string prefix, int count, float dx, float step, float dy, float w, float h)
	{
		for (int i = 0; i < count; i++) Make.Gui(parent, prefix + i, dx + step * i, dy, w, h);
	}

	/// <summary>
	/// A kodama card: name or nameCLOSE, book number num0..2, "new", level numLV or numMax, caught
	/// count num10..12 and points num20..25 (SetBookName, SetBookNumber, SetGalviroFirst,
	/// SetGalviroLv, SetGalviroGetNum).
	/// </summary>
	static void Card(GameObject root)
	{
		Make.Gui(root, "plate", 0f, 0f, 560, 400);
		Make.Gui(root, "nameCLOSE", 0f, 0.12f, 300, 50);
		Make.Gui(root, "name", 0f, 0.12f, 300, 50);
		Digits(root, "num", 3, -0.38f, 0.035f, 0.12f, 20, 32);
		Make.Gui(root, "new", 0.33f, 0.15f, 90, 36);
		Make.Gui(root, "numLV", 0.33f, 0.06f, 24, 36);
		Make.Gui(root, "numMax", 0.33f, 0.06f, 70, 36);
		Digits(root, "num1", 3, 0.1f, 0.035f, -0.02f, 20, 32);
		Digits(root, "num2", 6, 0f, 0.035f, -0.08f, 20, 32);
	}
}
