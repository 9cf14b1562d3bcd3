using UnityEngine;
using DVN.MOFTJ;
using StringCode;

public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	//public
	public static void NextDescriptionOfSound()
	{
		//ボタンを押させないようにはしているが誤動作がたまに出るので
		//Nonにしておく

		//Change shop button process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
		//Change farm button process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
		//Change book button process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);

		//Change sub state
		Instance.m_DescriptionState = 4;
		// All three page openers enter sub state 100 and differ only in the m_DescriptionState
		// value set just above: 4 here, 5 for the microphone page, 6 for the enjoyment page.
		Instance.m_StateManager.SetSubState(100);

		//Delete text objects
		TextManager.DeleteTextObj("DESCRIPTION_SHOP");
		// The same six names are deleted in every page opener, so the cleanup does not depend on
		// which page or screen was shown before.
		TextManager.DeleteTextObj("DESCRIPTION_CULTIVATE");
		TextManager.DeleteTextObj("DESCRIPTION_BOOK");
		TextManager.DeleteTextObj("DESCRIPTION_SOUND");
		TextManager.DeleteTextObj("DESCRIPTION_ABOUTMIC");
		TextManager.DeleteTextObj("DESCRIPTION_ENJOYMENT");

		//Delete UI objects
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 1);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 2);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 3);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 4);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 5);

		//Delete new icon
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2000);
		// NEW icons 2000 to 2005 are separate from the wallpaper picker's icons, which use IDs
		// 3000 to 3007, so these deletions never touch picker icons.
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2001);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2002);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2003);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2004);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2005);

		//Make UI(title)
		UIManager.MakeUI(UIManager.eUIID.UI08LY0000_MIDASHI, 0, true);
		// The heading sits at y +0.3 and z 20 with process state Non, the same state used above to
		// idle the three buttons.
		UIManager.SetPosition(UIManager.eUIID.UI08LY0000_MIDASHI, 0.0f, +0.3f, 20.0f, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI08LY0000_MIDASHI, UIManager.eProcessState.Non, 0);
		UIManager.SetStretchTex(UIManager.eUIID.UI08LY0000_MIDASHI, 0, false);

		//Make UI(window)
		UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
		UIManager.SetPosition(UIManager.eUIID.UI00LY0004_WINDOW, 0.0f, 0.0f, 0.0f, 0);
		// The window carries process state DescriptionBack, and of its three buttons only btn_ok
		// is shown, so this page offers a single confirm button.
		UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.DescriptionBack, 0);
		UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true);

		//Make text objects
		StringManager.eMesID mesId = StringManager.eMesID.M000_00;
		// DESCRIPTION_SHOP is reused as the name of this page's title text, here message M002_06;
		// mesId is assigned right after MakeText, so the layout calls below read position, scale,
		// anchor and colour from M002_06's message item.
		TextManager.MakeText("DESCRIPTION_SHOP", GetMessage(StringManager.eMesID.M002_06), eFont.FT01, true);
		mesId = StringManager.eMesID.M002_06;
		TextManager.SetPosition("DESCRIPTION_SHOP", GetMessageItem(mesId, 0).m_PosX, GetMessageItem(mesId).m_PosY, -200.0f);
		// Every text in this file is placed at z -200 and rotated 180 degrees about Y, with alpha
		// fixed at 1 and the other colour parts taken from the message item.
		TextManager.SetRotation("DESCRIPTION_SHOP", 0.0f, 180.0f, 0.0f);
		TextManager.SetScale("DESCRIPTION_SHOP", GetMessageItem(mesId).m_SclX, GetMessageItem(mesId).m_SclY, 0.0f);
		TextManager.SetTextAnchor("DESCRIPTION_SHOP", GetMessageItem(mesId).m_Anchor);
		TextManager.SetColor("DESCRIPTION_SHOP", GetMessageItem(mesId).m_ColR, GetMessageItem(mesId).m_ColG, GetMessageItem(mesId).m_ColB, 1.0f);

		// DESCRIPTION_IMAGE holds the page body, message M002_07, laid out the same way from its
		// own message item.
		TextManager.MakeText("DESCRIPTION_IMAGE", GetMessage(StringManager.eMesID.M002_07), eFont.FT01, true);
		mesId = StringManager.eMesID.M002_07;
		TextManager.SetPosition("DESCRIPTION_IMAGE", GetMessageItem(mesId).m_PosX, GetMessageItem(mesId).m_PosY, -200.0f);
		TextManager.SetRotation("DESCRIPTION_IMAGE", 0.0f, 180.0f, 0.0f);
		TextManager.SetScale("DESCRIPTION_IMAGE", GetMessageItem(mesId).m_SclX, GetMessageItem(mesId).m_SclY, 0.0f);
		TextManager.SetTextAnchor("DESCRIPTION_IMAGE", GetMessageItem(mesId).m_Anchor);
		TextManager.SetColor("DESCRIPTION_IMAGE", GetMessageItem(mesId).m_ColR, GetMessageItem(mesId).m_ColG, GetMessageItem(mesId).m_ColB, 1.0f);

		//Make UI
		UIManager.MakeUI(UIManager.eUIID.UI06LY0007_SOUNDVOL, 0, true);
		// The sound volume panel is the only extra UI on this page; it runs in process state
		// SoundSetting and BackDescription deletes it again.
		UIManager.SetPosition(UIManager.eUIID.UI06LY0007_SOUNDVOL, 0.0f, 0.0f, 0.0f, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI06LY0007_SOUNDVOL, UIManager.eProcessState.SoundSetting, 0);
		UIManager.SetStretchTex(UIManager.eUIID.UI06LY0007_SOUNDVOL, 0, false);

		//Init 
		Instance.m_IsOnBarSoundSE = false;
		// The SE, BGM and master bar flags start cleared each time this page opens, and
		// BackDescription clears them again on exit.
		Instance.m_IsOnBarSoundBGM = false;
		Instance.m_IsOnBarSoundMaster = false;
	}

	/// <summary>
	/// Opens the microphone page with the same steps as the sound page, but with m_DescriptionState
	/// 5, messages M002_08 and M002_09, no volume panel and no bar flags to reset.
	/// </summary>
	public static void NextDescriptionOfAboutMic()
	{
		//ボタンを押させないようにはしているが誤動作がたまに出るので
		//Nonにしておく

		//Change shop button process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
		//Change farm button process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
		//Change book button process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);

		//Change sub state
		Instance.m_DescriptionState = 5;
		Instance.m_StateManager.SetSubState(100);

		//Delete text objects
		TextManager.DeleteTextObj("DESCRIPTION_SHOP");
		TextManager.DeleteTextObj("DESCRIPTION_CULTIVATE");
		TextManager.DeleteTextObj("DESCRIPTION_BOOK");
		TextManager.DeleteTextObj("DESCRIPTION_SOUND");
		TextManager.DeleteTextObj("DESCRIPTION_ABOUTMIC");
		TextManager.DeleteTextObj("DESCRIPTION_ENJOYMENT");

		//Delete UI objects
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 1);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 2);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 3);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 4);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 5);

		//Delete new icon
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2000);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2001);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2002);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2003);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2004);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2005);

		//Make UI
		UIManager.MakeUI(UIManager.eUIID.UI08LY0000_MIDASHI, 0, true);
		UIManager.SetPosition(UIManager.eUIID.UI08LY0000_MIDASHI, 0.0f, +0.3f, 20.0f, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI08LY0000_MIDASHI, UIManager.eProcessState.Non, 0);
		UIManager.SetStretchTex(UIManager.eUIID.UI08LY0000_MIDASHI, 0, false);

		//Make UI
		UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
		UIManager.SetPosition(UIManager.eUIID.UI00LY0004_WINDOW, 0.0f, 0.0f, 0.0f, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.DescriptionBack, 0);
		UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true);

		//Make text objects
		StringManager.eMesID mesId = StringManager.eMesID.M000_00;
		TextManager.MakeText("DESCRIPTION_SHOP", GetMessage(StringManager.eMesID.M002_08), eFont.FT01, true);
		mesId = StringManager.eMesID.M002_08;
		TextManager.SetPosition("DESCRIPTION_SHOP", GetMessageItem(mesId).m_PosX, GetMessageItem(mesId).m_PosY, -200.0f);
		TextManager.SetRotation("DESCRIPTION_SHOP", 0.0f, 180.0f, 0.0f);
		TextManager.SetScale("DESCRIPTION_SHOP", GetMessageItem(mesId).m_SclX, GetMessageItem(mesId).m_SclY, 0.0f);
		TextManager.SetTextAnchor("DESCRIPTION_SHOP", GetMessageItem(mesId).m_Anchor);
		TextManager.SetColor("DESCRIPTION_SHOP", GetMessageItem(mesId).m_ColR, GetMessageItem(mesId).m_ColG, GetMessageItem(mesId).m_ColB, 1.0f);

		TextManager.MakeText("DESCRIPTION_IMAGE", GetMessage(StringManager.eMesID.M002_09), eFont.FT01, true);
		mesId = StringManager.eMesID.M002_09;
		TextManager.SetPosition("DESCRIPTION_IMAGE", GetMessageItem(mesId).m_PosX, GetMessageItem(mesId).m_PosY, -200.0f);
		TextManager.SetRotation("DESCRIPTION_IMAGE", 0.0f, 180.0f, 0.0f);
		TextManager.SetScale("DESCRIPTION_IMAGE", GetMessageItem(mesId).m_SclX, GetMessageItem(mesId).m_SclY, 0.0f);
		TextManager.SetTextAnchor("DESCRIPTION_IMAGE", GetMessageItem(mesId).m_Anchor);
		TextManager.SetColor("DESCRIPTION_IMAGE", GetMessageItem(mesId).m_ColR, GetMessageItem(mesId).m_ColG, GetMessageItem(mesId).m_ColB, 1.0f);
	}

	/// <summary>
	/// Opens the enjoyment page, choosing the body text from textno and, only for textno 0, adding
	/// the wallpaper picker panel and its NEW icons; BackDescriptionOfEnjoyment and
	/// EndDownloadWallPaper both re-enter it with 0.
	/// </summary>
	public static void NextDescriptionOfEnjoyment(int textno)
	{
		//ボタンを押させないようにはしているが誤動作がたまに出るので
		//Nonにしておく

		//Change shop button process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
		//Change farm button process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
		//Change book button process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);

		//Change sub state
		Instance.m_DescriptionState = 6;
		Instance.m_StateManager.SetSubState(100);

		//Delete text objects
		TextManager.DeleteTextObj("DESCRIPTION_SHOP");
		TextManager.DeleteTextObj("DESCRIPTION_CULTIVATE");
		TextManager.DeleteTextObj("DESCRIPTION_BOOK");
		TextManager.DeleteTextObj("DESCRIPTION_SOUND");
		TextManager.DeleteTextObj("DESCRIPTION_ABOUTMIC");
		TextManager.DeleteTextObj("DESCRIPTION_ENJOYMENT");

		//Delete UI objects
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 1);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 2);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 3);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 4);
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 5);

		//Delete new icon
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2000);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2001);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2002);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2003);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2004);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2005);

		//壁紙の確認
		int _id = 0;
		bool _is_empty = CheckWallPaper(ref _id);

		// When SetCompleteDisp returns true, sub state moves from 100 to 101 and none of the
		// heading, window or texts below is made; the deletions above have already run either way.
		if (Instance.SetCompleteDisp())
		{
			Instance.m_StateManager.SetSubState(101);
		}
		else
		{

			//UI作成
			UIManager.MakeUI(UIManager.eUIID.UI08LY0000_MIDASHI, 0, true);
			UIManager.SetPosition(UIManager.eUIID.UI08LY0000_MIDASHI, 0.0f, +0.3f, 20.0f, 0);
			UIManager.SetProcessState(UIManager.eUIID.UI08LY0000_MIDASHI, UIManager.eProcessState.Non, 0);
			UIManager.SetStretchTex(UIManager.eUIID.UI08LY0000_MIDASHI, 0, false);

			UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
			UIManager.SetPosition(UIManager.eUIID.UI00LY0004_WINDOW, 0.0f, 0.0f, 0.0f, 0);
			UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.DescriptionBack, 0);
			UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
			UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
			UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
			UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true);
			
			
			//テキスト作成
			StringManager.eMesID _mes_id = StringManager.eMesID.M000_00;
			// The title is message M002_10 for every textno.
			TextManager.MakeText("DESCRIPTION_SHOP", GetMessage(StringManager.eMesID.M002_10), eFont.FT01, true);
			_mes_id = StringManager.eMesID.M002_10;
			TextManager.SetPosition("DESCRIPTION_SHOP", GetMessageItem(_mes_id, 0).m_PosX, GetMessageItem(_mes_id).m_PosY, -200.0f);
			TextManager.SetRotation("DESCRIPTION_SHOP", 0.0f, 180.0f, 0.0f);
			TextManager.SetScale("DESCRIPTION_SHOP", GetMessageItem(_mes_id).m_SclX, GetMessageItem(_mes_id).m_SclY, 0.0f);
			TextManager.SetTextAnchor("DESCRIPTION_SHOP", GetMessageItem(_mes_id).m_Anchor);
			TextManager.SetColor("DESCRIPTION_SHOP", GetMessageItem(_mes_id).m_ColR, GetMessageItem(_mes_id).m_ColG, GetMessageItem(_mes_id).m_ColB, 1.0f);
			
			// Example: textno 1 selects M015_01 and textno 2 selects M015_02; a value other than
			// 0, 1 or 2 matches no case and leaves _mes_id at M002_10, so the body repeats the
			// title message.
			switch (textno)
			{
			case 0:		_mes_id = StringManager.eMesID.M002_11;			break;
			case 1:		_mes_id = StringManager.eMesID.M015_01;			break;
			case 2:		_mes_id = StringManager.eMesID.M015_02;			break;
			}
			
			TextManager.MakeText("DESCRIPTION_IMAGE", GetMessage(_mes_id), eFont.FT01, true);
			TextManager.SetPosition("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_PosX, GetMessageItem(_mes_id).m_PosY, -200.0f);
			TextManager.SetRotation("DESCRIPTION_IMAGE", 0.0f, 180.0f, 0.0f);
			TextManager.SetScale("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_SclX, GetMessageItem(_mes_id).m_SclY, 0.0f);
			TextManager.SetTextAnchor("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_Anchor);
			TextManager.SetColor("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_ColR, GetMessageItem(_mes_id).m_ColG, GetMessageItem(_mes_id).m_ColB, 1.0f);
		
			// Pages for textno 1 and 2 end here with text only; the picker panel and NEW icons are
			// built for textno 0 alone.
			if (textno != 0)
			{
				return;
			}
		
			//UIの作成
			UIManager.MakeUI(UIManager.eUIID.UI06LY0008_DL, 0, true);
			UIManager.SetPosition(UIManager.eUIID.UI06LY0008_DL, 0.0f, 0.0f, 0.0f, 0);
			// The picker panel runs in process state SelectWallPaper and is created with index 0,
			// which is the index DownloadWallPaper and the exit methods delete.
			UIManager.SetProcessState(UIManager.eUIID.UI06LY0008_DL, UIManager.eProcessState.SelectWallPaper, 0);
			UIManager.SetStretchTex(UIManager.eUIID.UI06LY0008_DL, 0, false);
		
			//new icon
			int _newico = 3000;
			// Eight slots in two rows of four: index i sits in column i % 4 and row i / 4, so i =
			// 5 gives x -0.014 and y -0.025; every slot uses z 30.
			Vector3[] c_pos_new =
			{
				new Vector3(-0.235f, +0.12f, 30.0f),
				new Vector3(-0.014f, +0.12f, 30.0f),
				new Vector3(+0.205f, +0.12f, 30.0f),
				new Vector3(+0.415f, +0.12f, 30.0f),
				new Vector3(-0.235f, -0.025f, 30.0f),
				new Vector3(-0.014f, -0.025f, 30.0f),
				new Vector3(+0.205f, -0.025f, 30.0f),
				new Vector3(+0.415f, -0.025f, 30.0f),
			};
			// The bound 8 must not exceed the length of c_pos_new, and DownloadWallPaper and
			// BackDescription delete the same eight IDs, 3000 to 3007.
			for (int i = 0; i < 8; i ++)
			{
				if (IsNewWallPaper(i))
				{
					// An icon is made only for slots where IsNewWallPaper(i) is true, so a slot
					// without a new wallpaper gets no icon object, while the deletions elsewhere
					// still cover all eight IDs.
					UIManager.MakeUI(UIManager.eUIID.UI06LY0005_NEW, _newico + i, true);
					UIManager.SetPosition(UIManager.eUIID.UI06LY0005_NEW, c_pos_new[i].x, c_pos_new[i].y, c_pos_new[i].z, _newico + i);
					// Icons are scaled to 0.25 and have both texture and position stretching
					// turned off, whereas the panels in this file only turn off texture
					// stretching.
					UIManager.SetScale(UIManager.eUIID.UI06LY0005_NEW, 0.25f, 0.25f, 0.0f, _newico + i);
					UIManager.SetProcessState(UIManager.eUIID.UI06LY0005_NEW, UIManager.eProcessState.Non, _newico + i);
					UIManager.SetStretchTex(UIManager.eUIID.UI06LY0005_NEW, _newico + i, false);
					UIManager.SetStretchPos(UIManager.eUIID.UI06LY0005_NEW, _newico + i, false);
				}
			}
		}
	}

	/// <summary>
	/// Switches from the picker to a confirmation for wallpaper wall_paper_no: the window, picker,
	/// its NEW icons and the body text are removed, a preview and a yes/no window are made, and the
	/// sub state becomes 200.
	/// </summary>
	public static void DownloadWallPaper(int wall_paper_no)
	{
		// The number is kept on the instance, where the preview and the NEW flag update below read
		// it, and it remains there after this method returns.
		Instance.m_DownLoadWallPaperNo = wall_paper_no;

		//UIとテキストの削除
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0008_DL, 0);
		// DESCRIPTION_SHOP is not deleted here, so the page title stays in place above the
		// preview.
		TextManager.DeleteTextObj("DESCRIPTION_IMAGE");

		int _newico = 3000;
		for (int i = 0; i < 8; i++)
		{
			UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, _newico + i);
		}
	
		//UIの作成
		UIManager.MakeUI(UIManager.eUIID.UI06LY0009_DLWP, 0, true);
		UIManager.SetPosition(UIManager.eUIID.UI06LY0009_DLWP, 0.0f, 0.0f,+0.0f, 0);
		UIManager.SetStretchTex(UIManager.eUIID.UI06LY0009_DLWP, 0, false);
		UIManager.SetDispWallPaper(UIManager.eUIID.UI06LY0009_DLWP, 0, Instance.m_DownLoadWallPaperNo);
	
		//テキスト作成
		StringManager.eMesID _mes_id = StringManager.eMesID.M000_00;
		TextManager.MakeText("DESCRIPTION_IMAGE", GetMessage(StringManager.eMesID.M015_00), eFont.FT01, true);
		_mes_id = StringManager.eMesID.M015_00;
		TextManager.SetPosition("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_PosX, GetMessageItem(_mes_id).m_PosY, -200.0f);
		TextManager.SetRotation("DESCRIPTION_IMAGE", 0.0f, 180.0f, 0.0f);
		TextManager.SetScale("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_SclX, GetMessageItem(_mes_id).m_SclY, 0.0f);
		TextManager.SetTextAnchor("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_Anchor);
		TextManager.SetColor("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_ColR, GetMessageItem(_mes_id).m_ColG, GetMessageItem(_mes_id).m_ColB, 1.0f);

		// The window is made again with process state DownloadWallPaper and now shows btn_no and
		// btn_yes while hiding btn_ok, the reverse of the page windows.
		UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
		UIManager.SetPosition(UIManager.eUIID.UI00LY0004_WINDOW, 0.0f, 0.0f, 0.0f, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.DownloadWallPaper, 0);
		UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", true);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", true);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", false);

		//壁紙のNEW表示を消す
		OffNewWallPaper(Instance.m_DownLoadWallPaperNo);
		// The chosen wallpaper's NEW mark is cleared before MakeNewIcon rebuilds the NEW icons for
		// the Description scene state.
		MakeNewIcon(SceneManager.eSceneState.Description);


		//ステートを変更する
		
		Instance.m_WallPaperSaveKind = 0;
		// Save kind 0 with a zero wait time is the starting point; StartDownloadWallPaper sets
		// kind 1 and EndDownloadWallPaper sets both back to these values.
		Instance.m_WallPaperSaveWaitTime = 0.0f;
		Instance.m_StateManager.SetSubState(200);
	}

	//外部説明壁紙確認から抜ける
	public static void BackDescriptionOfEnjoyment()
	{
		//テキストの削除
		TextManager.DeleteTextObj("DESCRIPTION_SHOP");
		// NextDescriptionOfEnjoyment does not delete DESCRIPTION_IMAGE, the window or the
		// wallpaper panels, so they are removed here before the page is rebuilt.
		TextManager.DeleteTextObj("DESCRIPTION_IMAGE");
		
		//UIの削除
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0008_DL, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0009_DLWP, 0);

		// Rebuilding with textno 0 returns to the picker page with the title, body and NEW icons
		// made afresh.
		NextDescriptionOfEnjoyment(0);
	}

	//壁紙を保存する
	public static void StartDownloadWallPaper()
	{
		// Save kind 1 is set with the wait time reset to 0; the window made by DownloadWallPaper
		// stays, and its body text becomes message M060_00.
		Instance.m_WallPaperSaveKind = 1;
		Instance.m_WallPaperSaveWaitTime = 0.0f;

		//テキスト作成
		StringManager.eMesID _mes_id = StringManager.eMesID.M000_00;
		TextManager.MakeText("DESCRIPTION_IMAGE", GetMessage(StringManager.eMesID.M060_00), eFont.FT01, true);
		_mes_id = StringManager.eMesID.M060_00;
		TextManager.SetPosition("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_PosX, GetMessageItem(_mes_id).m_PosY, -200.0f);
		TextManager.SetRotation("DESCRIPTION_IMAGE", 0.0f, 180.0f, 0.0f);
		TextManager.SetScale("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_SclX, GetMessageItem(_mes_id).m_SclY, 0.0f);
		TextManager.SetTextAnchor("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_Anchor);
		TextManager.SetColor("DESCRIPTION_IMAGE", GetMessageItem(_mes_id).m_ColR, GetMessageItem(_mes_id).m_ColG, GetMessageItem(_mes_id).m_ColB, 1.0f);

		// With btn_no, btn_yes and btn_ok all hidden, the window shows no button until
		// EndDownloadWallPaper deletes it.
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
		UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", false);
	}

	//壁紙の保存が終わった
	public static void EndDownloadWallPaper()
	{
		//テキストの削除
		TextManager.DeleteTextObj("DESCRIPTION_SHOP");
		TextManager.DeleteTextObj("DESCRIPTION_IMAGE");

		//UIの削除
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0008_DL, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0009_DLWP, 0);
		// Save kind and wait time return to 0, the values DownloadWallPaper set before the save
		// started.
		Instance.m_WallPaperSaveKind = 0;
		Instance.m_WallPaperSaveWaitTime = 0.0f;
		
		NextDescriptionOfEnjoyment(0);
	}

	//Exit Description.
	public static void BackDescription()
	{
		//Change button shop process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.ButtonShop, 0);
		//Change button farm process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.ButtonFarm, 0);
		//Change button book process state
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.ButtonBook, 0);

		//Delete text objects
		TextManager.DeleteTextObj("DESCRIPTION_SHOP");
		TextManager.DeleteTextObj("DESCRIPTION_IMAGE");

		//Delete UI objects
		UIManager.DeleteUIObj(UIManager.eUIID.UI08LY0000_MIDASHI, 0);
		// Every UI that a page or the wallpaper flow can create is deleted here, including the
		// sound panel, both wallpaper panels and picker icons 3000 to 3007, so the same exit
		// serves every page.
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0007_SOUNDVOL, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0008_DL, 0);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0009_DLWP, 0);

		int _newico = 3000;
		for (int i = 0; i < 8; i++)
		{
			UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, _newico + i);
		}


		//Init
		Instance.m_IsOnBarSoundSE = false;
		Instance.m_IsOnBarSoundBGM = false;
		Instance.m_IsOnBarSoundMaster = false;
	
		// The description screen is rebuilt before the sub state returns to 1.
		MakeDescriptionScreen();

		//Change sub state
		Instance.m_StateManager.SetSubState(1);
	}

	//Reset rotation
	public static void ResetRotation()
	{
		// Restores the camera to the rotation stored in c_SetCameraRotate, passing its x, y and z
		// parts.
		CameraManager.SetCameraRotate(Instance.c_SetCameraRotate.x, Instance.c_SetCameraRotate.y, Instance.c_SetCameraRotate.z);
	}


	/// <summary>
	/// Reports whether item_id counts as locked; the id is first replaced by the shop bonsai goods
	/// entry whose GetItemID equals it, the last matching entry winning when several match.
	/// </summary>
	public static bool IsBonsaiLock(int item_id, bool is_bonsai_goods)
	{
		bool _is_lock = false;

		//If is bonsai goods
		int _id = item_id;
		// Only the first m_ShopBonsaiIndexMax entries of m_ShopBonsaiGoods are searched; without a
		// match _id keeps the caller's value.
		for (int i = 0; i < Instance.m_ShopBonsaiIndexMax; i ++)
		{
			if (_id == GetItemID(Instance.m_ShopBonsaiGoods[i]))
			{
				_id = Instance.m_ShopBonsaiGoods[i];
			}
		}

		//盆栽
		if (_id < 0)
		{
			_is_lock = true;
		}
		//花
		if (_id >= 100)
		{
			_is_lock = true;
		}

		// The result is false only for a final _id from 0 to 99: for example 42 stays unlocked,
		// while -1 or 100 is locked.
		return _is_lock;
	}
}
