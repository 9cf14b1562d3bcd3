public partial class SceneManager : SingletonMonoBehaviour<SceneManager> {
	/// <summary>
	/// Records the review answer as review_state 99 when is_review is true and 1 otherwise, then
	/// rebuilds the main screen. It sets the process states of the five buttons and panels,
	/// recreates the voice marquee, brings back the playing character, rebuilds the echo list and
	/// removes the review text and window. It also shows the description when the echo book is
	/// open. It is the only one of the three close routines here that saves at the end.
	/// </summary>
	public static void Review( bool is_review )
	{
		SceneManager inst = SingletonMonoBehaviour<SceneManager>.Instance;

		if (is_review) {
			inst.m_SaveData.review_state = 99;
		} else {
			inst.m_SaveData.review_state = 1;
		}

		// These five calls put the book info panel and the shop, farm, book and tutorial buttons
		// back into their normal process states. The book button is set to Non. CloseUnlockEcho
		// repeats the same five calls, and CloseUnlockEcho2 makes none of them.
		UIManager.SetProcessState(UIManager.eUIID.UI06LY0003_ZUKANINFO, UIManager.eProcessState.EchoBook, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.ButtonShop, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.ButtonFarm, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.ButtonTutorial, 0);

		// The marquee is created with an empty message and placed at y -13. CloseUnlockEcho2
		// places the same marquee at -19.5 instead.
		MarqueeManager.MakeMarquee("GALVIRO_VOICE_INFO", string.Empty);
		MarqueeManager.SetPosition("GALVIRO_VOICE_INFO", 0.0f, -13.0f, -100.0f);

		/* こだまを再出現 */
		if (inst.m_SelectGalviroId != CharacterManager.eCharaID.Max) {
			// The test uses m_SelectGalviroId, but the character that is built and scaled is
			// m_PlayGalviroId. The scale is half of that character's m_BookScale on every axis, so
			// a book scale of 2.0 gives 1.0.
			float tmp_scl = inst.m_GalviroInfo[(int)inst.m_PlayGalviroId].m_BookScale * 0.5f;

			// Builds the character in slot 1 and then sets its position (y 11), the TAIKI
			// animation, Live state, scale and billboard, in that order, on the same slot.
			CharacterManager.MakeCharacter(inst.m_PlayGalviroId, 1, true);
			CharacterManager.SetPosition(inst.m_PlayGalviroId, 1, 0.0f, 11.0f, 0.0f);
			CharacterManager.PlayAnimation(inst.m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop(), false);
			CharacterManager.SetState(inst.m_PlayGalviroId, 1, CharacterManager.eState.Live);
			CharacterManager.SetScale(inst.m_PlayGalviroId, 1, tmp_scl, tmp_scl, tmp_scl, true);
			CharacterManager.SetBillBoard(inst.m_PlayGalviroId, 1, true);
		}

		MakeEchoGalviroList();

		// Setting m_RecState back to 0 keeps it below 9000, which EnableEchoBook requires in sub
		// state 2.
		inst.m_RecState = 0;
		TextManager.DeleteTextObj("REVIEW_INFO");
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);

		if( IsOpenEchoBook() )
		{
			DispGalviroDiscription();
		}

		// Writes the new review_state to storage. Without this call the answer would only live in
		// memory.
		SaveSaveData();		//010
	}

	/// <summary>
	/// Closes the echo unlock window. It runs the same rebuild as Review but deletes the two unlock
	/// text objects instead of the review text, does not touch review_state and does not save.
	/// </summary>
	public static void CloseUnlockEcho()
	{
		SceneManager inst = SingletonMonoBehaviour<SceneManager>.Instance;

		UIManager.SetProcessState(UIManager.eUIID.UI06LY0003_ZUKANINFO, UIManager.eProcessState.EchoBook, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.ButtonShop, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.ButtonFarm, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.ButtonTutorial, 0);

		MarqueeManager.MakeMarquee("GALVIRO_VOICE_INFO", string.Empty);
		MarqueeManager.SetPosition("GALVIRO_VOICE_INFO", 0.0f, -13.0f, -100.0f);

		/* こだまを再出現 */
		if (inst.m_SelectGalviroId != CharacterManager.eCharaID.Max) {
			float tmp_scl = inst.m_GalviroInfo[(int)inst.m_PlayGalviroId].m_BookScale * 0.5f;

			CharacterManager.MakeCharacter(inst.m_PlayGalviroId, 1, true);
			CharacterManager.SetPosition(inst.m_PlayGalviroId, 1, 0.0f, 11.0f, 0.0f);
			CharacterManager.PlayAnimation(inst.m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop(), false);
			CharacterManager.SetState(inst.m_PlayGalviroId, 1, CharacterManager.eState.Live);
			CharacterManager.SetScale(inst.m_PlayGalviroId, 1, tmp_scl, tmp_scl, tmp_scl, true);
			CharacterManager.SetBillBoard(inst.m_PlayGalviroId, 1, true);
		}

		MakeEchoGalviroList();

		inst.m_RecState = 0;
		TextManager.DeleteTextObj("UNLOCK_INFO_A");
		TextManager.DeleteTextObj("UNLOCK_INFO_B");
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);

		if( IsOpenEchoBook() )
		{
			DispGalviroDiscription();
		}
	}

	/// <summary>
	/// Tutorial form of CloseUnlockEcho. It leaves the UI process states alone, places the marquee
	/// lower at y -19.5, shows a notice when no microphone is connected, and finally moves the
	/// tutorial sub step forward.
	/// </summary>
	public static void CloseUnlockEcho2()
	{
		SceneManager inst = SingletonMonoBehaviour<SceneManager>.Instance;

		MarqueeManager.MakeMarquee("GALVIRO_VOICE_INFO", string.Empty);
		MarqueeManager.SetPosition("GALVIRO_VOICE_INFO", 0.0f, -19.5f, -100.0f);

		/* こだまを再出現 */
		if (inst.m_SelectGalviroId != CharacterManager.eCharaID.Max) {
			float tmp_scl = inst.m_GalviroInfo[(int)inst.m_PlayGalviroId].m_BookScale * 0.5f;

			CharacterManager.MakeCharacter(inst.m_PlayGalviroId, 1, true);
			CharacterManager.SetPosition(inst.m_PlayGalviroId, 1, 0.0f, 11.0f, 0.0f);
			CharacterManager.PlayAnimation(inst.m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop(), false);
			CharacterManager.SetState(inst.m_PlayGalviroId, 1, CharacterManager.eState.Live);
			CharacterManager.SetScale(inst.m_PlayGalviroId, 1, tmp_scl, tmp_scl, tmp_scl, true);
			CharacterManager.SetBillBoard(inst.m_PlayGalviroId, 1, true);
		}

		MakeEchoGalviroList();

		inst.m_RecState = 0;
		TextManager.DeleteTextObj("UNLOCK_INFO_A");
		TextManager.DeleteTextObj("UNLOCK_INFO_B");
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);

		if( IsOpenEchoBook() )
		{
			DispGalviroDiscription();
		}

		// With no microphone, message M009_01 is shown in the marquee. The marquee takes its
		// colours, board colours, scroll speed, anchor and scale from the same message item.
		if (!SoundManager.IsConnectedMic()) {
			string work = GetMessage(StringManager.eMesID.M009_01, 0);
			MarqueeManager.SetInfoState("GALVIRO_VOICE_INFO", MarqueeManager.eState.On);
			MarqueeManager.SetMessage("GALVIRO_VOICE_INFO", work);
			MarqueeManager.SetTextColor("GALVIRO_VOICE_INFO",
				GetMessageItem(StringManager.eMesID.M009_01, 0).m_ColR,
				GetMessageItem(StringManager.eMesID.M009_01, 0).m_ColG,
				GetMessageItem(StringManager.eMesID.M009_01, 0).m_ColB,
				GetMessageItem(StringManager.eMesID.M009_01, 0).m_ColA);
			MarqueeManager.SetBoardColor("GALVIRO_VOICE_INFO",
				GetMessageItem(StringManager.eMesID.M009_01, 0).m_BColR,
				GetMessageItem(StringManager.eMesID.M009_01, 0).m_BColG,
				GetMessageItem(StringManager.eMesID.M009_01, 0).m_BColB,
				GetMessageItem(StringManager.eMesID.M009_01, 0).m_BColA);
			MarqueeManager.SetScrollSpeed("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01, 0).m_Scroll);
			MarqueeManager.SetTextAnchor("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01, 0).m_Anchor);
			MarqueeManager.SetScale("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01, 0).m_SclX, GetMessageItem(StringManager.eMesID.M009_01, 0).m_SclY, 1.0f);

			// These two calls then set the text object of the same name to scale 2, 2, 0 and to
			// yellow (1, 1, 0, 1).
			TextManager.SetScale("GALVIRO_VOICE_INFO", 2.0f, 2.0f, 0.0f);
			TextManager.SetColor("GALVIRO_VOICE_INFO", 1.0f, 1.0f, 0.0f, 1.0f);
		}

		// The tutorial sub step is copied from m_NextTutorialSubStep only after the screen is
		// rebuilt.
		inst.m_TutorialSubStep = inst.m_NextTutorialSubStep;
	}

	/* UI06LY0004_UNLOCK */
	public static void CloseUnlockShop()
	{
		// Closes the shop unlock window. It removes the texts and the window, checks the item
		// unlock conditions and only then counts the unlocks waiting to be shown.
		TextManager.DeleteTextObj("UNLOCK_INFO_A");
		TextManager.DeleteTextObj("UNLOCK_INFO_B");
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
		CheckItemUnlockCondition();
		int num = CheckDispItemUnlock();
		if (num > 0) {
			// The count is turned into an index with num - 1, so a count of 3 shows item index 2
			// with the complete jingle. A count of 0 or less returns to the shop instead.
			DispItemUnlock(num - 1, UIManager.eProcessState.UnlockShop, true);
			SoundManager.PlayJINGLE(SoundManager.eJINGLE.KO_JINGLE_COMPLETE, true, 1.0f);
		} else {
			BackShop();
		}
	}

	public static void InterstitialShow()
	{
		// The interstitial is only shown when the ad component reports it is loaded; otherwise the
		// call does nothing.
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroAdManage.GetComponent<GalviroAdManager>().IsInterstitialLoaded()) {
			SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroAdManage.GetComponent<GalviroAdManager>().InterstitialShow();
		}
	}

	//#ECHO_BOOK 図鑑ボタンを有効化できるかどうか
	public static bool EnableEchoBook()
	{
		//通常状態＆こだまに話しかけていない状態
		if ((SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.GetSubState() == 2) && 
			(SingletonMonoBehaviour<SceneManager>.Instance.m_RecState < 9000)) {
			// Case 1: sub state 2, with m_RecState below 9000.
			return true;
		}
		if ((SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.GetSubState() == 3000) && 
			(SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step == 8) && 
			((SingletonMonoBehaviour<SceneManager>.Instance.m_TutorialSubStep == 3000) || 
			(SingletonMonoBehaviour<SceneManager>.Instance.m_TutorialSubStep == 9999))) {
			// Case 2: sub state 3000, tutorial step 8, and sub step 3000 or 9999.
			return true;
		}
		if ((SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.GetSubState() == 3000) && 
			(SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step == 9) && 
			(SingletonMonoBehaviour<SceneManager>.Instance.m_TutorialSubStep != 9000)) {
			// Cases 3 and 4: sub state 3000 with tutorial step 9 or 10 and any sub step except
			// 9000.
			return true;
		}
		if ((SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.GetSubState() == 3000) && 
			(SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step == 10) && 
			(SingletonMonoBehaviour<SceneManager>.Instance.m_TutorialSubStep != 9000)) {
			return true;
		}
		// Any other combination, including other tutorial steps in sub state 3000, keeps the book
		// button disabled.
		return false;
	}

	public static CharacterManager.eCharaID GetPlayGalviroId()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId;
	}

	public static bool IsHangingPoint(int index)
	{
		// Returns false when m_GenPointData is null or the index is past its end, and true only
		// when that point's gen_id is 5. A negative index passes the length test and then fails on
		// the array access.
		if ((SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData != null) && (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData.Length > index) && (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[index].gen_id == 5)) {
			return true;
		}
		return false;
	}

	public static bool EnableSE()
	{
		// A master flag of 0 turns sound effects off whatever enable_se holds. After that, only
		// the value 1 enables them. EnableBGM follows the same rule.
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_master == 0) {
			return false;
		}
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_se == 1) {
			return true;
		}
		return false;
	}

	public static bool EnableBGM()
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_master == 0) {
			return false;
		}
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_bgm == 1) {
			return true;
		}
		return false;
	}

	//#DEBUG FILE_READ_
	public static bool IsDebugReadSaveFD()
	{
		// Always returns false.
		return false;
	}

	public static float GetVoiceOutputLevel()
	{
		// The voice level is returned as stored, without the master level that the SE and BGM
		// levels use.
		return SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.voice_output_level;
	}

	public static float GetSeOutputLevel()
	{
		// Effective SE volume is the SE level times the master level, so 0.5 and 0.8 give 0.4.
		return SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.se_output_level * SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.master_output_level;
	}

	public static float GetBgmOutputLevel()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bgm_output_level * SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.master_output_level;
	}

	public static int GetMusicScale()
	{
		// m_MusicalScale is rounded down by MathManager and then cast to int.
		return (int)MathManager.RoundDown(SingletonMonoBehaviour<SceneManager>.Instance.m_MusicalScale);
	}

	public static int GetBookNumber(int char_id)
	{
		// Indexes m_GalviroInfo with no range check, unlike the asset getters below.
		// GetShopItemUIID does the same with m_ItemInfo.
		return SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_BookNumber;
	}

	public static int GetShopItemUIID(int item_id)
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_UI_ID;
	}

	public static SceneManager.eSceneState GetSceneState()
	{
		// The main state integer is cast straight to eSceneState.
		return (SceneManager.eSceneState)SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.GetMainState();
	}

	public static bool CalcTimeZone()
	{
		// During the tutorial it returns false without touching the stored time zone or ticks.
		if (IsTutorial()) {
			return false;
		}

		// Stores the current ticks, then buckets the hour. Hours 7 to 15 give zone 0, 16 up to
		// c_Night_Start give zone 1, and every other hour gives zone 2. Hour 15 gives 0 and hour
		// 16 gives 1.
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.measuring_ticks = System.DateTime.Now.Ticks;
		byte old_time = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.time_zone;
		if (System.DateTime.Now.Hour >= 7 && System.DateTime.Now.Hour < 16) {
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.time_zone = 0;
		} else if (System.DateTime.Now.Hour >= 16 && System.DateTime.Now.Hour < c_Night_Start) {
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.time_zone = 1;
		} else {
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.time_zone = 2;
		}

		// Returns true only when the bucket differs from the one stored before this call.
		if (old_time != SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.time_zone) {
			return true;
		}
		return false;
	}

	public static bool IsDownBanner()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_IsDownBanner;
	}

	public static bool IsPortrait()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_IsPortrait;
	}

	/*	now Model Fix Width  */
	public static int GetFixWidth()
	{
		// In portrait the stored width and height are swapped, so this returns m_FixHeight.
		// GetFixHeight mirrors it.
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_IsPortrait) {
			return SingletonMonoBehaviour<SceneManager>.Instance.m_FixHeight;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_FixWidth;
	}


	/*	now Screen Fix Height  */
	public static int GetFixHeight()
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_IsPortrait) {
			return SingletonMonoBehaviour<SceneManager>.Instance.m_FixWidth;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_FixHeight;
	}

	/*	screen widty 16 x 9 rate  */
	public static float GetScreen16x9RateWidth()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_Screen16x9RateWidth;
	}


	/*	screen height 16 x 9 rate  */
	public static float GetScreen16x9RateHeight()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_Screen16x9RateHeight;
	}


	/*	screen rate  */
	public static float GetScreenRateWidth()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_ScreenRateWidth;
	}


	/*	screen rate  */
	public static float GetScreenRealRateWidth()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_ScreenRealRateWidth;
	}


	/*	screen rate  */
	public static float GetScreenRateHeight()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_ScreenRateHeight;
	}


	/*	screen rate  */
	public static float GetScreenRealRateHeight()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_ScreenRealRateHeight;
	}


	/*	now width  */
	public static float GetScreenWidth()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_ScreenWidth;
	}


	/*	now Height  */
	public static float GetScreenHeight()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_ScreenHeight;
	}

	public static bool IsEnd()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_IsEnd;
	}

	/*!
	* @brief フォント読み込みLoader
	*/
	public static UnityEngine.Font GetFont(int id)
	{
		// Each asset getter returns null when id is at or past the end of its array. A negative id
		// is not checked and fails on the array access.
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_Font.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_Font[id];
	}

	/*!
	* @brief Meshデータ読み込みLoader
	*/
	public static UnityEngine.GameObject GetCharaObj(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_Chara.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_Chara[id];
	}

	/*!
	* @brief Meshデータ読み込みLoader
	*/
	public static UnityEngine.GameObject GetItemObj(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_Item.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_Item[id];
	}

	public static UnityEngine.GameObject GetBgObj(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_Bg.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_Bg[id];
	}

	public static UnityEngine.GameObject GetAccessoryObj(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_Accessory.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_Accessory[id];
	}

	/*!
	* @brief AnimationClip読み込みLoader
	*/
	public static UnityEngine.AnimationClip GetAnimationClip(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_CharaAnimation.Length <= id) {
			return null;
		}
		// Returns the clip held by the array element, not the element itself. The item and
		// background clip getters do the same.
		return SingletonMonoBehaviour<SceneManager>.Instance.m_CharaAnimation[id].clip;
	}

	public static UnityEngine.AnimationClip GetItemAnimationClip(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemAnimation.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_ItemAnimation[id].clip;
	}

	public static UnityEngine.AnimationClip GetBgAnimationClip(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_BgAnimation.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_BgAnimation[id].clip;
	}

	/*!
	* @brief UIの取得
	*/
	public static UnityEngine.GameObject GetUIObj(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_UI.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_UI[id];
	}

	/*!
	* @brief SEの取得
	*/
	public static UnityEngine.AudioClip GetSE(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SE.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_SE[id];
	}

	/*!
	* @brief BGMの取得
	*/
	public static UnityEngine.AudioClip GetBGM(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_BGM.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_BGM[id];
	}

	/*!
	* @brief JINGLEの取得
	*/
	public static UnityEngine.AudioClip GetJINGLE(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_JINGLE.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_JINGLE[id];
	}

	/*!
	* @brief テクスチャの取得
	*/
	public static UnityEngine.Texture2D GetTexture2D(int id)
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_Tex2D.Length <= id) {
			return null;
		}
		return SingletonMonoBehaviour<SceneManager>.Instance.m_Tex2D[id];
	}

	/*!
	* @brief キャラクター数の取得(全データ)
	*/
	public static int GetCharaNum()
	{
		int sumnum = 0;
		// Sums the per-ID counts in m_CharacterNum for IDs 0 up to GetCharaIDMax() minus 1.
		// GetItemNum and GetBgNum follow the same pattern with their own maximums.
		for (int i = 0; i < CharacterManager.GetCharaIDMax(); i++) {
			sumnum += SingletonMonoBehaviour<SceneManager>.Instance.m_CharacterNum[i];
		}
		return sumnum;
	}

	/*!
	* @brief アイテム数の取得(全データ)
	*/
	public static int GetItemNum()
	{
		int sumnum = 0;
		for (int i = 0; i < ItemManager.GetItemIDMax(); i++) {
			sumnum += SingletonMonoBehaviour<SceneManager>.Instance.m_ItemNum[i];
		}
		return sumnum;
	}

	/*!
	* @brief 背景数の取得(全データ)
	*/
	public static int GetBgNum()
	{
		int sumnum = 0;
		for (int i = 0; i < BackGroundManager.GetBgIDMax(); i++) {
			sumnum += SingletonMonoBehaviour<SceneManager>.Instance.m_BackGroundNum[i];
		}
		return sumnum;
	}

	public static byte[] GetUVAnimScriptDataTop()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_UVAnimScriptData;
	}

	public static byte[] GetPlayScriptDataTop()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_PlayScriptData;
	}

	public static PlayScriptManager GetPlayScript()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_PlayScript;
	}

	public static int GetPlayScriptIndex(int index)
	{
		// m_Play_AsIndex is stored one-based, so a stored 1 gives 0 and a stored 0 gives -1.
		return SingletonMonoBehaviour<SceneManager>.Instance.m_PlayInfo[index].m_Play_AsIndex - 1;
	}

	/* こだまポイントの増減 */
	public static int AddGalviroPoint(int galviro_point, bool is_virtual = false)
	{
		// Zero changes nothing and returns 0 without the sound.
		if (galviro_point == 0) return 0;
		// A withdrawal larger than the balance is refused with -2 and nothing changes. With a
		// balance of 50, -80 returns -2.
		if (galviro_point < 0 && SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point < galviro_point * (-1)) return -2;	//残りポイント不足

		// Return codes: 0 for a normal change, -1 when clamped at 0, and 1 when clamped at
		// c_GalviroPntMax. With is_virtual set, the code is computed but nothing is stored and no
		// sound plays, so callers can test a change first.
		int ret_check = 0;
		int calc_point = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point;

		calc_point += galviro_point;
		if (calc_point < 0) {
			calc_point = 0;
			ret_check = -1;
		}
		if (calc_point > c_GalviroPntMax) {
			calc_point = c_GalviroPntMax;
			ret_check = 1;
		}

		if (!is_virtual) {
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point = calc_point;
			// The target point is set to the saved value and CalcChangeGalviroPoint runs
			// afterwards. GetGalviroPoint returns m_NowGalviroPoint, which can differ from the saved
			// value until that catches up.
			SingletonMonoBehaviour<SceneManager>.Instance.m_TargetGalviroPoint = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point;
			CalcChangeGalviroPoint();
			// The money sound plays only for a real change.
			SoundManager.PlaySE(SoundManager.eSE.KO_SYSTEM_MONEY, 0, 1.0f, 0.0f, true);
		}

		return ret_check;
	}
	/// <summary>
	/// Same as AddGalviroPoint, with the same return codes and clamping, but without the money sound
	/// effect.
	/// </summary>
	public static int AddGalviroPointNoSnd(int galviro_point, bool is_virtual = false)
	{
		if (galviro_point == 0) return 0;
		if (galviro_point < 0 && SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point < galviro_point * (-1)) return -2;	//残りポイント不足

		int ret_check = 0;
		int calc_point = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point;

		calc_point += galviro_point;
		if (calc_point < 0) {
			calc_point = 0;
			ret_check = -1;
		}
		if (calc_point > c_GalviroPntMax) {
			calc_point = c_GalviroPntMax;
			ret_check = 1;
		}

		if (!is_virtual) {
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point = calc_point;
			SingletonMonoBehaviour<SceneManager>.Instance.m_TargetGalviroPoint = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point;
			CalcChangeGalviroPoint();
		}

		return ret_check;
	}

	/* こだまの数の増減 */
	public static int AddGalviroNum(CharacterManager.eCharaID id, int add_num = 1)
	{
		// Ids at or beyond c_ExistGalviroNum are rejected with -2 and nothing changes. Negative ids
		// are not checked here.
		if (id >= (CharacterManager.eCharaID)c_ExistGalviroNum) return -2;

		int ret_check = 0;

		// Reads the count before the change. A count of 0 marks the book entry as 1, which
		// replaces any other bits, and flags it as newly registered. This happens even when
		// add_num is negative.
		int calc_num = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[(int)id];

		bool regist_flag = false;
		// The rate is taken before the change so that the complete jingle plays only on the step
		// from below 100 to 100.
		int i_rate = GetBookComplateRate();

		if (calc_num == 0) {
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[(int)id] = 1;
			regist_flag = true;
		}

		calc_num += add_num;
		if (calc_num < 0) {
			calc_num = 0;
			ret_check = -1;
		}
		// Counts are clamped to 0..999 and stored as short, with the same -1 and 1 codes as the
		// point functions.
		if (calc_num > 999) {
			calc_num = 999;
			ret_check = 1;
		}

		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[(int)id] = (short)calc_num;

		// When the book becomes complete, the complete jingle plays instead of the registration
		// jingle.
		if (i_rate < 100 && GetBookComplateRate() == 100) {
			SoundManager.PlayJINGLE(SoundManager.eJINGLE.KO_JINGLE_COMPLETE, true, 1.0f);
		} else {
			if (regist_flag) {
				SoundManager.PlayJINGLE(SoundManager.eJINGLE.KO_JINGLE_BOOK_REGIST, true, 1.0f);
			}
		}

		return ret_check;
	}

	/* アイテムの増減 */
	public static int AddItemNum(int id, int add_num = 1)
	{
		// Ids 30 and above return -2 without change. Negative ids are not checked.
		if (id >= 30) return -2;

		int ret_check = 0;

		int calc_num = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[id];
		calc_num += add_num;
		if (calc_num < 0) {
			calc_num = 0;
			ret_check = -1;
		}
		// Counts are clamped to 0..255 to fit the byte store, and the return codes match
		// AddGalviroNum.
		if (calc_num > 255) {
			calc_num = 255;
			ret_check = 1;
		}

		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[id] = (byte)calc_num;

		// Adds one copy of the fixed character for each of the six items from c_LayerMarquee
		// onward whose count is above 0, and sets the result on WATER_KUG. Holding 2 of the 6
		// gives two characters, and holding none gives an empty string.
		string mtxt = string.Empty;
		for (int i = 0; i < 6; i++) {
			if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[c_LayerMarquee + i] > 0) {
				mtxt += "強";
			}
		}
		TextManager.SetMessage("WATER_KUG", mtxt);

		return ret_check;
	}

	/* こだま状態の取得 */
	public static byte GetGalviroBookState(int id)
	{
		// Ids at or past c_ExistGalviroNum return 0 instead of reading the array.
		// GetGalviroPlayNum does the same.
		if (id >= c_ExistGalviroNum) return 0;

		return SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[id];
	}

	/* こだま状態の取得 */
	public static short GetGalviroPlayNum(int id)
	{
		if (id >= c_ExistGalviroNum) return 0;

		return SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_play_num[id];
	}

	/* こだまポイントの取得 */
	public static int GetGalviroPoint()
	{
		// Returns the displayed point value, not the saved one.
		return SingletonMonoBehaviour<SceneManager>.Instance.m_NowGalviroPoint;
	}

	/* ズームゲージの取得.0～100 */
	public static float GetZoomGaugeNum()
	{
		float ret_num = 0;
		// Maps the camera distance linearly between zoom in and zoom out. With in 10, out 30 and
		// distance 20, it gives 0.5 times 100, which is 50. Values outside that range are not
		// clamped, and equal in and out values divide by zero.
		ret_num = (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_distance - SingletonMonoBehaviour<SceneManager>.Instance.m_CameraZoomIn) / (SingletonMonoBehaviour<SceneManager>.Instance.m_CameraZoomOut - SingletonMonoBehaviour<SceneManager>.Instance.m_CameraZoomIn);
		ret_num *= 100;

		return ret_num;
	}

	/* サウンドゲージの取得.0～100 */
	public static float GetSoundGaugeNum(SoundManager.eVolume vol_kind)
	{
		float ret_num = 0;

		// Unknown volume kinds stay at 0. The level is scaled to a percentage, so 0.75 becomes 75.
		switch (vol_kind) {
			case SoundManager.eVolume.SE:
				ret_num = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.se_output_level;
				break;
			case SoundManager.eVolume.BGM:
				ret_num = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bgm_output_level;
				break;
			case SoundManager.eVolume.Master:
				ret_num = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.master_output_level;
				break;
			default:
				break;
		}

		ret_num *= 100;

		return ret_num;
	}

	/* 図鑑の完成率 % */
	public static int GetBookComplateRate()
	{
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num == 0) return 0;

		int num = 0;

		for (int i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num; i++) {
			// Indexes 14, 24 and 32 are never counted, which matches the 3 taken off the divisor
			// below.
			if (i == 14 || i == 24 || i == 32) continue;

			// Only bit 0x01 of galviro_book_state counts as registered; other bits are ignored
			// here.
			if ((SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[i] & 0x01) != 0) {
				num++;
			}
		}

		// If exist_galviro_num is 1 to 3 the divisor is zero or negative, so the result is not a
		// real percentage. Only the zero case is guarded above.
		float com_num = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num - 3;		//こだまの実数が出る

		// With exist_galviro_num 40 and 20 entries registered, the result is 20 / 37 * 100 =
		// 54.05, rounded down to 54.
		return (int)MathManager.RoundDown(num / com_num * 100f);
	}

	/* 盆栽のレベル取得(ゲームプレイ回数に関係) */
	public static int GetBonsaiLevel()
	{
		return SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level;
	}

	/* ショップへ行け */
	public static void NextSceneShop()
	{
		// A scene change is requested by storing the target scene and then setting sub state 9999.
		// Nothing switches inside this call. The other NextScene methods and DeleteSaveData use
		// the same pair of steps.
		SingletonMonoBehaviour<SceneManager>.Instance.m_NextScene = SceneManager.eSceneState.Shop;
		SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(9999);
	}

	/* 栽培へ行け */
	public static void NextSceneCultivate()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.m_NextScene = SceneManager.eSceneState.Cultivate;
		SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(9999);
	}

	/* 説明へ行け */
	public static void NextSceneDescription()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.m_NextScene = SceneManager.eSceneState.Description;
		SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(9999);
	}

	/* タイトルへ行け */
	public static void NextSceneTitle()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.m_NextScene = SceneManager.eSceneState.Title;
		SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(9999);
	}

	public static void NextSubState()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.NextSubState();
	}

	/* セーブデータ削除 */
	public static void DeleteSaveData()
	{
		// Deletes the save file first, then runs CheckSaveData, then requests the title scene.
		FileManager.Delete(
			FileManager.eAppPath.persistentData,
			FileManager.eFolderW.Save,
			c_SaveDataName);

		CheckSaveData();

		SingletonMonoBehaviour<SceneManager>.Instance.m_NextScene = SceneManager.eSceneState.Title;
		SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(9999);
	}

	//#DEBUG BONSAI_LEVEL_
	public static void MinusLevel()
	{
		// The level never goes below 1. Each decrement requests the current main state again as
		// the next scene, so the scene reloads with the lower level. It changes m_BonsaiLevel, not
		// the saved bonsai_level that GetBonsaiLevel returns.
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiLevel > 1) {
			SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiLevel--;

			SingletonMonoBehaviour<SceneManager>.Instance.m_NextScene = (SceneManager.eSceneState)SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.GetMainState();

			SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(9999);
		}
	}
}
