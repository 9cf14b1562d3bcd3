/*
 * Builds tutorial windows and tutorial characters, plays the level-up effect and background music,
 * and handles what happens when a character is caught: effects, count and level updates, and the
 * result window. It also keeps the per-slot wallpaper flags, which are packed into one save field
 * in four 8-bit groups: opened at bits 0–7, new at 8–15, download at 16–23 and complete-display at
 * 24–31. CheckWallPaper reads that field together with character levels and catch counts, and sets
 * the flags of the first slot that is newly earned. HitGalviro, DeleteFall and ReMoveFall share
 * the singleton's fall-point lists, matching entries by m_PointIndex.
 */
using System;
using UnityEngine;

public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	// チュートリアルウィンドウを作成する
	private void MakeTutorialWindow(StringManager.eMesID message_id)
	{
		// The text comes from message_id, but every layout value (position, scale, anchor, colour)
		// is read from the M021_00 message item, so every tutorial message shares one layout.
		TextManager.MakeText("TUTORIAL_INFO_A", GetMessage(message_id, 0), eFont.FT01, true);
		StringManager.eMesID del_MesID = StringManager.eMesID.M021_00;
		TextManager.SetPosition("TUTORIAL_INFO_A", GetMessageItem(del_MesID, 0).m_PosX, GetMessageItem(del_MesID, 0).m_PosY, -100.0f);
		TextManager.SetRotation("TUTORIAL_INFO_A", 0.0f, 0.0f, 0.0f);
		TextManager.SetScale("TUTORIAL_INFO_A", GetMessageItem(del_MesID, 0).m_SclX, GetMessageItem(del_MesID, 0).m_SclY, 0.0f);
		TextManager.SetTextAnchor("TUTORIAL_INFO_A", GetMessageItem(del_MesID, 0).m_Anchor);
		TextManager.SetColor("TUTORIAL_INFO_A",
			GetMessageItem(del_MesID, 0).m_ColR, GetMessageItem(del_MesID, 0).m_ColG, GetMessageItem(del_MesID, 0).m_ColB, 1.0f);
		TextManager.ChangeLayerNum("TUTORIAL_INFO_A", c_LayerMarquee);

		// The window frame goes on c_LayerFade while its text goes on c_LayerMarquee, and its
		// process state is TutorialOK.
		UIManager.MakeUI(UIManager.eUIID.UI10LY0000_WINDOW, 0, true);
		UIManager.ChangeLayerNum(UIManager.eUIID.UI10LY0000_WINDOW, 0, c_LayerFade);
		UIManager.SetPosition(UIManager.eUIID.UI10LY0000_WINDOW, 0.0f, 0.155f, 0.0f);
		UIManager.SetProcessState(UIManager.eUIID.UI10LY0000_WINDOW, UIManager.eProcessState.TutorialOK);
		UIManager.SetStretchTex(UIManager.eUIID.UI10LY0000_WINDOW, 0, false);

		// 子鬼挿入音再生
		SoundManager.PlaySE(SoundManager.eSE.KO_EKISU_INSERT, 0, 1.0f, 0.0f, true);
	}

	// チュートリアル用子鬼を作成する
	private void MakeTutorialTwincle()
	{
		// kodamaのタイプ
		long creation_tick = System.DateTime.Now.Ticks;
		// This character slot is never placed as a full character here. MakeCharacterTwincle
		// creates only the sparkle model, under index 9999.
		int type = (int)CharacterManager.eCharaID.NP01_GALVIRO;
		int galviro_index_id = 9999;
		// kodama獲得時の情報取得
		GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo((CharacterManager.eCharaID)type);
		float scale = galviro_info.m_Scale;
		scale += MathManager.Rand(0.0f, galviro_info.m_ScaleFluctuation);
		Vector3 pos = new Vector3(10.0f, 98.0f, -10.0f);

		// kodamaが生成したきらきらのモデルを作成
		CharacterManager.MakeCharacterTwincle((CharacterManager.eCharaID)type, galviro_index_id, creation_tick);
		CharacterManager.SetPosition((CharacterManager.eCharaID)type, galviro_index_id, pos.x, pos.y, pos.z);
		CharacterManager.SetScale((CharacterManager.eCharaID)type, galviro_index_id, 1.0f, 1.0f, 1.0f, true);
		CharacterManager.SetBillBoard((CharacterManager.eCharaID)type, galviro_index_id, true);
		// Combines the character type and its index into one item index, so the EF05_TWINCLE
		// effect is keyed to this type and index pair.
		int twincle_self_index = type * c_PresentationGalviroPoint + galviro_index_id;
		ItemManager.MakeItem(ItemManager.eItemID.EF05_TWINCLE, twincle_self_index, true);
		// The sparkle is raised 5 units above the character so it appears over the model.
		ItemManager.SetPosition(ItemManager.eItemID.EF05_TWINCLE, twincle_self_index, pos.x, pos.y + 5.0f, pos.z);
		ItemManager.SetScale(ItemManager.eItemID.EF05_TWINCLE, twincle_self_index, galviro_info.m_TwincleScale, galviro_info.m_TwincleScale, 1.0f);
		ItemManager.SetBillBoard(ItemManager.eItemID.EF05_TWINCLE, twincle_self_index, true);
		// The particle lifetime is the base m_TwincleLifeSec plus a random amount from 0 to
		// m_TwincleLifeSecFluctuation.
		float setLifeTime = galviro_info.m_TwincleLifeSec + MathManager.Rand(0.0f, galviro_info.m_TwincleLifeSecFluctuation);
		ItemManager.SetParticleSystemStartLifeTime(ItemManager.eItemID.EF05_TWINCLE, twincle_self_index, setLifeTime);
		
		// 0秒鳴き声
		SoundManager.PlaySE(SoundManager.eSE.KO_TIME_0S, 0, 1.0f, 0.0f, true);
	}

	// チュートリアル用子鬼を作成する
	private void MakeTutorialGalviro()
	{
		int set_chara_no = (int)CharacterManager.eCharaID.NP01_GALVIRO;
		// Both tutorial-character builders use index 9998, so they address the same character slot
		// and differ only in position, found-state flag and HP.
		int galviro_index_id = 9998;
		CharacterManager.MakeCharacter((CharacterManager.eCharaID)set_chara_no, galviro_index_id, true);
		CharacterManager.SetBillBoard((CharacterManager.eCharaID)set_chara_no, galviro_index_id, true);
		GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo((CharacterManager.eCharaID)set_chara_no);
		float scale = galviro_info.m_Scale;
		// The scale is randomised as base plus a value from 0 to m_ScaleFluctuation, then applied
		// to X and Y only, with Z fixed at 1.
		scale += MathManager.Rand(0.0f, galviro_info.m_ScaleFluctuation);
		CharacterManager.SetScale((CharacterManager.eCharaID)set_chara_no, galviro_index_id, scale, scale, 1.0f, true);
		Vector3 generate_area_min = new Vector3(10.0f, 98.0f, -10.0f);
		CharacterManager.SetPosition((CharacterManager.eCharaID)set_chara_no, galviro_index_id, generate_area_min.x, generate_area_min.y, generate_area_min.z);
		// InitNewParameter runs after the character is made and placed, and before the found state
		// and HP are set.
		CharacterManager.InitNewParameter((CharacterManager.eCharaID)set_chara_no, galviro_index_id);
		CharacterManager.SetFoundState((CharacterManager.eCharaID)set_chara_no, galviro_index_id, System.DateTime.Now.Ticks, true);
		CharacterManager.SetHp((CharacterManager.eCharaID)set_chara_no, galviro_index_id, c_CalcCameraFov);
	}

	// チュートリアル用子鬼を作成する
	private void MakeTutorialGalviro2()
	{
		int set_chara_no = (int)CharacterManager.eCharaID.NP01_GALVIRO;
		int galviro_index_id = 9998;
		CharacterManager.MakeCharacter((CharacterManager.eCharaID)set_chara_no, galviro_index_id, true);
		CharacterManager.SetBillBoard((CharacterManager.eCharaID)set_chara_no, galviro_index_id, true);
		GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo((CharacterManager.eCharaID)set_chara_no);
		float scale = galviro_info.m_Scale;
		scale += MathManager.Rand(0.0f, galviro_info.m_ScaleFluctuation);
		CharacterManager.SetScale((CharacterManager.eCharaID)set_chara_no, galviro_index_id, scale, scale, 1.0f, true);
		Vector3 generate_area_min = new Vector3(-12.0f, 62.0f, 10.0f);
		CharacterManager.SetPosition((CharacterManager.eCharaID)set_chara_no, galviro_index_id, generate_area_min.x, generate_area_min.y, generate_area_min.z);
		CharacterManager.InitNewParameter((CharacterManager.eCharaID)set_chara_no, galviro_index_id);
		// Unlike MakeTutorialGalviro, this passes false as the found-state flag and sets a fixed
		// HP of 10.
		CharacterManager.SetFoundState((CharacterManager.eCharaID)set_chara_no, galviro_index_id, System.DateTime.Now.Ticks, false);
		CharacterManager.SetHp((CharacterManager.eCharaID)set_chara_no, galviro_index_id, 10.0f);
	}

	// 盆栽レベルアップ演出
	public static void BonsaiLvUp(bool maxup)
	{
		// タッチ無効
		UIManager.TouchDisable();

		// 盆栽レベルアップパーティクル生成
		ItemManager.MakeItem(ItemManager.eItemID.EF12_LVUP, 0, true);
		ItemManager.SetPosition(ItemManager.eItemID.EF12_LVUP, 0, 0.0f, 0.0f, 0.0f);
		ItemManager.SetScale(ItemManager.eItemID.EF12_LVUP, 0, 1.0f, 1.0f, 1.0f);
		ItemManager.SetBillBoard(ItemManager.eItemID.EF12_LVUP, 0, true);
		ItemManager.SetParticleSystemStartLifeTime(ItemManager.eItemID.EF12_LVUP, 0, 2.0f);
		// The level-up particle is fixed to the camera at its origin and lives for 2 seconds.
		ItemManager.SetCameraFix(ItemManager.eItemID.EF12_LVUP, 0, true, 0.0f, 0.0f, 0.0f);
		
		// メニューに戻る
		Instance.m_NextScene = eSceneState.Cultivate;
		// Sets the next scene to Cultivate together with sub-state 9999, so the state machine can
		// move on once the effect has been shown.
		Instance.m_StateManager.SetSubState(9999);

		// 文字
		UIManager.MakeUI(UIManager.eUIID.UI12LY0000_BONLVUP, 0, true);
		UIManager.SetPosition(UIManager.eUIID.UI12LY0000_BONLVUP, 0.0f, 0.255f, 0.0f);
		UIManager.SetStretchTex(UIManager.eUIID.UI12LY0000_BONLVUP, 0, false);
		// The "text" child is turned on here and then turned off again just below when maxup is
		// false, so the label only shows for a maximum-level rise.
		UIManager.SetDisp(UIManager.eUIID.UI12LY0000_BONLVUP, 0, "text", true);

		// 最大でないなら文字は消す
		if (!maxup)
		{
			UIManager.SetDisp(UIManager.eUIID.UI12LY0000_BONLVUP, 0, "text", false);
		}

		// 盆栽LvUpフラグON
		Instance.m_BonsaiLvUpFlg = true;
	}

	// 言語が日本語かどうか
	public static bool IsLanguageJapan()
	{
		return Instance.m_IsLanguageJapan;
	}

	// 飾り的な見出しを開けたかどうか
	public static bool IsOpenWallPaper(int wall_paper_no)
	{
		// The opened flag for a slot is bit wall_paper_no. For example, slot 3 gives mask 0x08.
		// The function returns true when masking the save field leaves a positive value.
		int set_woll_paper_no = (0x01 << wall_paper_no);

		if ((Instance.m_SaveData.wallpaper & set_woll_paper_no) > 0)
		{
			return true;
		}

		return false;
	}

	// 見出しに新規があるかどうか
	public static bool IsNewWallPaper(int wall_paper_no)
	{
		// The new flag sits 8 bits above the opened flag. For example, slot 3 uses bit 11, mask
		// 0x800.
		int set_woll_paper_no = (0x01 << (wall_paper_no + 8));

		if ((Instance.m_SaveData.wallpaper & set_woll_paper_no) > 0)
		{
			return true;
		}

		return false;
	}

	// 見出しのDLを確認したかどうか
	public static bool DoneDownLoadWallPaper(int wall_paper_no)
	{
		// The download flag sits 16 bits above the opened flag. For example, slot 3 uses bit 19.
		int set_woll_paper_no = (0x01 << (wall_paper_no + 16));

		if ((Instance.m_SaveData.wallpaper & set_woll_paper_no) > 0)
		{
			return true;
		}

		return false;
	}

	// 見出しの派手な表示を終わらせたかどうか
	public static bool DoneCompleteDispWallPaper(int wall_paper_no)
	{
		// The complete-display flag sits 24 bits above the opened flag. For example, slot 3 uses
		// bit 27.
		int set_woll_paper_no = (0x01 << (wall_paper_no + 24));

		if ((Instance.m_SaveData.wallpaper & set_woll_paper_no) > 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Sets the slot's opened bit with OR and leaves every other bit unchanged. Setting it again
	/// has no further effect.
	/// </summary>
	public static void OnOpenWallPaper(int wall_paper_no)
	{
		int set_woll_paper_no = (0x01 << wall_paper_no);
		Instance.m_SaveData.wallpaper |= set_woll_paper_no;
	}

	public static void OnNewWallPaper(int wall_paper_no)
	{
		int set_woll_paper_no = (0x01 << (wall_paper_no + 8));
		Instance.m_SaveData.wallpaper |= set_woll_paper_no;
	}

	public static void OnDownLoadWallPaper(int wall_paper_no)
	{
		int set_woll_paper_no = (0x01 << (wall_paper_no + 16));
		Instance.m_SaveData.wallpaper |= set_woll_paper_no;
	}

	public static void OnCompleteDispWallPaper(int wall_paper_no)
	{
		int set_woll_paper_no = (0x01 << (wall_paper_no + 24));
		Instance.m_SaveData.wallpaper |= set_woll_paper_no;
	}

	/// <summary>
	/// Clears only the slot's opened bit by ANDing with the inverted mask.
	/// </summary>
	public static void OffOpenWallPaper(int wall_paper_no)
	{
		int set_woll_paper_no = (0x01 << wall_paper_no);
		Instance.m_SaveData.wallpaper &= (~set_woll_paper_no);
	}

	public static void OffNewWallPaper(int wall_paper_no)
	{
		int set_woll_paper_no = (0x01 << (wall_paper_no + 8));
		Instance.m_SaveData.wallpaper &= (~set_woll_paper_no);
	}

	public static void OffDownLoadWallPaper(int wall_paper_no)
	{
		int set_woll_paper_no = (0x01 << (wall_paper_no + 16));
		Instance.m_SaveData.wallpaper &= (~set_woll_paper_no);
	}

	public static void OffCompleteDispWallPaper(int wall_paper_no)
	{
		int set_woll_paper_no = (0x01 << (wall_paper_no + 24));
		Instance.m_SaveData.wallpaper &= (~set_woll_paper_no);
	}

	// 新規開拓した見出しがあるかチェック
	public static bool CheckWallPaper(ref int wall_paper_no)
	{
		// Every slot starts out eligible and is struck off by the checks below. Slots 0–6 are
		// normal slots and slot 7 is the limited slot.
		bool[] enable_wall_paper = new bool[8];

		for (int wp_idx = 0; wp_idx < 8; wp_idx++)
		{
			enable_wall_paper[wp_idx] = true;
		}

		// 限定枠チェック
		if (!SceneManager.IsOpenWallPaper(7))
		{
			for (int ki = 0; ki < SceneManager.c_ExistGalviroNum; ki++)
			{
				if (ki == SceneManager.c_ExistGalviroNum - 1)
				{
					continue;
				}

				GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo((CharacterManager.eCharaID)ki);

				if (galviro_info.m_WallPaperLv == 0)
				{
					continue;
				}

				// For example, if a character has m_WallPaperLv of 5 and its current level is 4,
				// slot 7 is ruled out, and the break ends the scan early.
				if (SceneManager.GetGalviroLevel(ki) < galviro_info.m_WallPaperLv)
				{
					enable_wall_paper[7] = false;
					break;
				}
			}
		}
		else
		{
			enable_wall_paper[7] = false;
		}

		// 通常枠チェック
		for (int wp_idx = 0; wp_idx < 7; wp_idx++)
		{
			if (SceneManager.IsOpenWallPaper(wp_idx))
			{
				enable_wall_paper[wp_idx] = false;
			}
			else
			{
				bool check_real_wall_paper = false;

				// A normal slot needs at least one character whose m_WallPaperNo equals the slot
				// index plus 1, and every such character must have been caught at least once.
				// m_WallPaperNo is 1-based, with 0 meaning no slot.
				for (int ki = 0; ki < SceneManager.c_ExistGalviroNum; ki++)
				{
					if (ki == SceneManager.c_ExistGalviroNum - 1)
					{
						continue;
					}

					GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo((CharacterManager.eCharaID)ki);

					if (galviro_info.m_WallPaperNo == 0)
					{
						continue;
					}

					if (galviro_info.m_WallPaperNo != (wp_idx + 1))
					{
						continue;
					}

					check_real_wall_paper = true;

					// One linked character with a catch count of 0 rules out the slot, even when
					// other linked characters have been caught.
					if (Instance.m_SaveData.get_galviro_num[ki] == 0)
					{
						enable_wall_paper[wp_idx] = false;
						break;
					}
				}

				// 見出しに対応する子鬼が存在していないのでチェック対象外
				if (!check_real_wall_paper)
				{
					enable_wall_paper[wp_idx] = false;
				}
			}
		}

		// 開拓可能な見出しがあるかチェック
		for (int wp_idx = 0; wp_idx < 8; wp_idx++)
		{
			if (enable_wall_paper[wp_idx])
			{
				wall_paper_no = wp_idx;
				SceneManager.OnOpenWallPaper(wall_paper_no);
				SceneManager.OnNewWallPaper(wall_paper_no);
				SceneManager.OnCompleteDispWallPaper(wall_paper_no);
				return true;
			}
		}

		return false;
	}

	// ゲーム内の音の再生
	private void PlayCultivateBGM()
	{
		// Time zones 0, 1 and 2 pick the three cultivate tracks. Any other value falls back to the
		// first track, the same one forced during the tutorial.
		int time_zone = m_SaveData.time_zone;

		// 育成中(チュートリアル時)は朝
		if (IsTutorial())
		{
			time_zone = 0;
		}

		if (time_zone == 0)				// 朝
		{
			// BGM再生
			SoundManager.PlayBGM(SoundManager.eBGMLine.LINE_1, SoundManager.eBGM.KO_BGM_01);
		}
		else if (time_zone == 1)		// 昼
		{
			// BGM再生
			SoundManager.PlayBGM(SoundManager.eBGMLine.LINE_1, SoundManager.eBGM.KO_BGM_02);
		}
		else if (time_zone == 2)		// 夜
		{
			// BGM再生
			SoundManager.PlayBGM(SoundManager.eBGMLine.LINE_1, SoundManager.eBGM.KO_BGM_03);
		}
		else
		{
			// BGM再生
			SoundManager.PlayBGM(SoundManager.eBGMLine.LINE_1, SoundManager.eBGM.KO_BGM_01);
		}
	}

	#region public method

	// 子鬼獲得
	public static bool HitGalviro(Collider collider)
	{
		// 子鬼のgameobject存在有り
		SceneManager.Instance.m_GalviroCatchUp = false;
		// The character type and its position are looked up by the collider's instance ID. The
		// same ID keys the tail effect, so each caught collider gets its own effect instance.
		CharacterManager.eCharaID chara_id = CharacterManager.FindGameIdCharacter(collider.GetInstanceID());
		Vector3 galviro_position = CharacterManager.FindGameIdPosition(collider.GetInstanceID());
		// Characters of type NP03_GAICHU get no tail particle. The particle is sent upward by
		// c_SetCameraDistanceBig plus a random amount from Rand(100).
		if (chara_id != CharacterManager.eCharaID.NP03_GAICHU)
		{
			// 子鬼が尻尾を振るパーティクル
			ItemManager.MakeItem(ItemManager.eItemID.EF00_TAIL, collider.GetInstanceID(), true);
			ItemManager.SetPosition(ItemManager.eItemID.EF00_TAIL, collider.GetInstanceID(),
				galviro_position.x, galviro_position.y, galviro_position.z);
			ItemManager.SetTargetPosition(ItemManager.eItemID.EF00_TAIL, collider.GetInstanceID(),
				galviro_position.x, galviro_position.y + c_SetCameraDistanceBig + MathManager.Rand(100), galviro_position.z);
			ItemManager.SetChangePosition(ItemManager.eItemID.EF00_TAIL, collider.GetInstanceID(), 30.0f, 1.0f);
			ItemManager.SetFixPosition(ItemManager.eItemID.EF00_TAIL, collider.GetInstanceID(), 0.0f, -25.0f, 100.0f);
		}
		// HarvestCharacter returns a fall point index plus 1 when the character was a fallen one
		// and 0 otherwise. It takes chara_id by ref, so the ID used below comes from this call.
		int fall_be_caught_point = CharacterManager.HarvestCharacter(collider.GetInstanceID(), GetUVAnimScriptDataTop(), ref chara_id);

		Destroy(collider);

		// 落ちてるのを拾った場合
		if (fall_be_caught_point > 0)
		{
			// Subtracts 1 to undo the plus-one offset from HarvestCharacter. For example, a return
			// of 4 deletes fall point 3.
			DeleteFall(fall_be_caught_point - 1);
		}
		// 草むらから飛び出てきたのを拾った場合
		else
		{
			// 1.加算
			if (SceneManager.Instance.m_IsPlusMusicalScale)
			{
				SceneManager.Instance.m_MusicalScale += SceneManager.Instance.m_AddMusicalScale;

				if (SceneManager.Instance.m_MusicalScale > 7.0f)
				{
					SceneManager.Instance.m_MusicalScale = 0.0f;
				}
			}
			// 2.減算
			else
			{
				SceneManager.Instance.m_MusicalScale -= SceneManager.Instance.m_AddMusicalScale;

				if (SceneManager.Instance.m_MusicalScale < 0.0f)
				{
					SceneManager.Instance.m_MusicalScale = 7.0f;
				}
			}

			// レベルチェック(chara_idはCharacterManager.eCharaIDからkodama_infoのインデックスに変形する)
			int request_galviro_lv_index = (int)chara_id;
			int galviro_level =
				IsGalviroLvUp(request_galviro_lv_index, SceneManager.Instance.m_SaveData.get_galviro_num[request_galviro_lv_index]);

			bool is_make_window = false;
			StringManager.eMesID message_id = StringManager.eMesID.M100_00;
			string show_text = string.Empty;
			// レベルアップした
			if (galviro_level > 0)
			{
				SceneManager.Instance.m_SaveData.galviro_lv[request_galviro_lv_index] = galviro_level;

				UIManager.MakeUI(UIManager.eUIID.UI11LY0000_KLVUP, 0, true);
				UIManager.SetPosition(UIManager.eUIID.UI11LY0000_KLVUP, 0.0f, 0.0f, 0.0f);
				UIManager.SetStretchTex(UIManager.eUIID.UI11LY0000_KLVUP, 0, false);
				UIManager.SetStretchPos(UIManager.eUIID.UI11LY0000_KLVUP, 0, false);
				UIManager.SetGalviroLv(UIManager.eUIID.UI11LY0000_KLVUP, 0, galviro_level + 1);
				UIManager.SetGalviroFirst(UIManager.eUIID.UI11LY0000_KLVUP, 0, true);
				UIManager.SetGalviroGetNum(UIManager.eUIID.UI11LY0000_KLVUP, 0,
					SceneManager.Instance.m_SaveData.get_galviro_num[request_galviro_lv_index], CharacterManager.GetAllNoteGalviroPoint(chara_id, false));
				message_id = StringManager.eMesID.M100_01;
				// The level-up text is formatted with the note points at level galviro_level - 1
				// followed by the current note points.
				show_text = string.Format(GetMessage(message_id, 0),
					CharacterManager.GetAllNoteGalviroPoint(chara_id, false, (galviro_level - 1)),
					CharacterManager.GetAllNoteGalviroPoint(chara_id, false));
				is_make_window = true;
				UIManager.SetDisp(UIManager.eUIID.UI11LY0000_KLVUP, 0, "nameCLOSE", false);
				UIManager.SetBookName(UIManager.eUIID.UI11LY0000_KLVUP, 0, request_galviro_lv_index);
				UIManager.SetBookNumber(UIManager.eUIID.UI11LY0000_KLVUP, 0, request_galviro_lv_index);
			}
			// 初獲得
			else if (SceneManager.Instance.m_SaveData.get_galviro_num[request_galviro_lv_index] == 1)
			{
				UIManager.MakeUI(UIManager.eUIID.UI11LY0000_CATCH, 0, true);
				UIManager.SetPosition(UIManager.eUIID.UI11LY0000_CATCH, 0.0f, 0.0f, 0.0f, 0);
				UIManager.SetStretchTex(UIManager.eUIID.UI11LY0000_CATCH, 0, false);
				UIManager.SetStretchPos(UIManager.eUIID.UI11LY0000_CATCH, 0, false);
				UIManager.SetGalviroLv(UIManager.eUIID.UI11LY0000_CATCH, 0, 1);
				UIManager.SetGalviroFirst(UIManager.eUIID.UI11LY0000_CATCH, 0, true);
				UIManager.SetGalviroGetNum(UIManager.eUIID.UI11LY0000_CATCH, 0,
					SceneManager.Instance.m_SaveData.get_galviro_num[request_galviro_lv_index],
					CharacterManager.GetAllNoteGalviroPoint(chara_id, false));
				message_id = StringManager.eMesID.M100_00;
				show_text = string.Format(GetMessage(message_id, 0), CharacterManager.GetAllNoteGalviroPoint(chara_id, false));
				is_make_window = true;
				UIManager.SetDisp(UIManager.eUIID.UI11LY0000_CATCH, 0, "nameCLOSE", false);
				UIManager.SetBookName(UIManager.eUIID.UI11LY0000_CATCH, 0, request_galviro_lv_index);
				UIManager.SetBookNumber(UIManager.eUIID.UI11LY0000_CATCH, 0, request_galviro_lv_index);
			}

			// ウィンドウ表示
			if (is_make_window)
			{
				TextManager.MakeText("GALVIRO_CATCH", show_text, eFont.FT01, true);
				TextManager.SetPosition("GALVIRO_CATCH",
					GetMessageItem(message_id, 0).m_PosX, GetMessageItem(message_id, 0).m_PosY, -200.0f);
				// The caption is rotated 180 degrees about Y, unlike the tutorial text, which uses
				// no rotation.
				TextManager.SetRotation("GALVIRO_CATCH", 0.0f, 180.0f, 0.0f);
				TextManager.SetScale("GALVIRO_CATCH", GetMessageItem(message_id, 0).m_SclX, GetMessageItem(message_id, 0).m_SclY, 0.0f);
				TextManager.SetTextAnchor("GALVIRO_CATCH", GetMessageItem(message_id, 0).m_Anchor);
				TextManager.SetColor("GALVIRO_CATCH",
					GetMessageItem(message_id, 0).m_ColR, GetMessageItem(message_id, 0).m_ColG, GetMessageItem(message_id, 0).m_ColB, 1.0f);

				UIManager.MakeUI(UIManager.eUIID.UI11LY0001_WINDOW, 0, true);
				UIManager.SetPosition(UIManager.eUIID.UI11LY0001_WINDOW, 0.0f, 0.0f, 0.0f);
				UIManager.SetStretchTex(UIManager.eUIID.UI11LY0001_WINDOW, 0, false);
				SceneManager.Instance.m_GalviroCatchUp = true;
			}
		}

		// Always returns true, whichever branch ran.
		return true;
	}

	#endregion

	// 取得した落し物を削除する
	private static void DeleteFall(int point_index)
	{
		// The first fall point whose m_PointIndex matches is removed. break_flg then stops the
		// outer scan, so only one entry is ever deleted.
		bool break_flg = false;

		if (SceneManager.Instance.m_FallData != null && SceneManager.Instance.m_FallData.Count > 0)
		{
			for (int i = 0; i < SceneManager.Instance.m_FallData.Count; i++)
			{
				if (SceneManager.Instance.m_FallData[i].m_FallPoint != null && SceneManager.Instance.m_FallData[i].m_FallPoint.Count > 0)
				{
					for (int j = 0; j < SceneManager.Instance.m_FallData[i].m_FallPoint.Count; j++)
					{
						if (SceneManager.Instance.m_FallData[i].m_FallPoint[j].m_PointIndex == point_index)
						{
							SceneManager.Instance.m_FallData[i].m_FallPoint.RemoveAt(j);
							break_flg = true;
							break;
						}
					}

					// 落し物リストを削除
					if (SceneManager.Instance.m_FallData[i].m_FallPoint.Count == 0)
					{
						SceneManager.Instance.m_FallData.RemoveAt(i);
					}
				}

				if (break_flg)
				{
					break;
				}
			}
		}
	}

	// コンプリート報告終了
	public static void CompleteOK()
	{
		// Both completion handlers remove the same window and the COMP_INFO_A and COMP_INFO_B
		// texts. This one then sets m_GalviroObtainMode to 3.
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0010_COMPWIN, 0);
		TextManager.DeleteTextObj("COMP_INFO_A");
		TextManager.DeleteTextObj("COMP_INFO_B");

		Instance.m_GalviroObtainMode = 3;
	}

	// コンプリート報告終了
	public static void CompleteOK2()
	{
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0010_COMPWIN, 0);
		TextManager.DeleteTextObj("COMP_INFO_A");
		TextManager.DeleteTextObj("COMP_INFO_B");

		// Unlike CompleteOK, this moves the state machine to sub-state 102 and leaves the obtain
		// mode unchanged.
		Instance.m_StateManager.SetSubState(102);
	}

	/// <summary>
	/// Renumbers the first fall point found with old_point_index to new_point_index. Nothing is
	/// removed, and when no point matches, the data is left unchanged.
	/// </summary>
	public static void ReMoveFall(int old_point_index, int new_point_index)
	{
		bool break_flg = false;

		if (SceneManager.Instance.m_FallData != null && SceneManager.Instance.m_FallData.Count > 0)
		{
			for (int i = 0; i < SceneManager.Instance.m_FallData.Count; i++)
			{
				if (SceneManager.Instance.m_FallData[i].m_FallPoint != null && SceneManager.Instance.m_FallData[i].m_FallPoint.Count > 0)
				{
					for (int j = 0; j < SceneManager.Instance.m_FallData[i].m_FallPoint.Count; j++)
					{
						if (SceneManager.Instance.m_FallData[i].m_FallPoint[j].m_PointIndex == old_point_index)
						{
							SceneManager.Instance.m_FallData[i].m_FallPoint[j].m_PointIndex = new_point_index;
							break_flg = true;
							break;
						}
					}
				}

				if (break_flg)
				{
					break;
				}
			}
		}
	}
}
