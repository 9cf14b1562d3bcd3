/*
 * Plays game audio through one MonoBehaviour instance, and records, reshapes and replays
 * microphone voice. Start adds three sound-effect AudioSources, four background-music AudioSources
 * (the last one carries jingles) and one more source for wave playback. The static methods reach
 * these through SingletonMonoBehaviour<SoundManager>.Instance and scale volumes by SceneManager's
 * output levels. Each frame, Update sets effect and music volume and mute according to whether the
 * jingle line is playing. When a wave session exists, Update also drives CheckRecord and
 * CheckRecPlay on the single WaveData in m_WaveData. The nested WaveData holds interleaved float
 * samples with in-place effects, WAV I/O and a voice-capture state machine, started by
 * PlayWaveControl and torn down by StopWaveControl.
 */
using System;
using UnityEngine;

/// <summary>
/// Every public entry point is static and goes through
/// SingletonMonoBehaviour&lt;SoundManager&gt;.Instance, so Start must have run before any of them
/// is called, because the AudioSource arrays, m_EnableEffectJingleSE and m_PlayBGMIndex are only
/// allocated there.
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	// ＳＥ番号指定
	public enum eSE
	{
		/// <summary>
		/// The integer value of each entry is the index handed to SceneManager.GetSE in PlaySE, so
		/// the order is the lookup key: inserting an entry anywhere but just before Max shifts
		/// every later sound to a different clip.
		/// </summary>
		KO_AMI_APPEAR = 0,
		KO_AMI_SWING_SMALL,
		KO_APPEAR_GHOST,
		KO_APPEAR_GREY,
		KO_APPEAR_RANGER,
		KO_APPEAR_ROBOT,
		KO_APPEAR_TRAIN,
		KO_GALVIRO_APPEAR,
		KO_GALVIRO_GET,
		KO_LEAF_LV_2_5,
		KO_LEAF_LV_2_8,
		KO_LEAF_LV_6_8,
		KO_LEAF_LV_9,
		KO_MENU_SELECT,
		KO_SYSTEM_MONEY,
		KO_SYSTEM_NG,
		KO_SYSTEM_NO,
		KO_SYSTEM_YES,
		KO_TOUCH_01,
		KO_TOUCH_02,
		KO_TOUCH_03,
		KO_TOUCH_04,
		KO_TOUCH_05,
		KO_TOUCH_06,
		KO_TOUCH_07,
		KO_TOUCH_08,
		KO_GOODS_ON,
		KO_LOCK_ON,
		KO_ARROW_ON,
		KO_KINFO_ON,
		KO_GLASS_ON,
		KO_SPUIT_ON,
		KO_BUTTON_ON,
		KO_GALVIRO_SELECT,
		KO_GALVIRO_WARP,
		KO_GALVIRO_ESCAPE_01,
		KO_GALVIRO_ESCAPE_02,
		KO_GALVIRO_ESCAPE_03,
		KO_GALVIRO_ESCAPE_04,
		KO_GALVIRO_ESCAPE_05,
		KO_GALVIRO_ESCAPE_06,
		KO_GALVIRO_ESCAPE_07,
		KO_GALVIRO_ESCAPE_08,
		KO_GALVIRO_ESCAPE_09,
		KO_GALVIRO_ESCAPE_10,
		KO_TOUCH_VOICE_NO_032,
		KO_TOUCH_VOICE_NO_001,
		KO_TOUCH_VOICE_NO_003,
		KO_TOUCH_VOICE_NO_004,
		KO_TOUCH_VOICE_NO_018,
		KO_TOUCH_VOICE_NO_022,
		KO_TOUCH_VOICE_NO_029,
		KO_TOUCH_VOICE_NO_030,
		KO_TOUCH_VOICE_NO_010,
		KO_TOUCH_VOICE_NO_011,
		KO_TOUCH_VOICE_NO_031,
		KO_TOUCH_VOICE_NO_013,
		KO_TOUCH_VOICE_NO_014,
		KO_TOUCH_VOICE_NO_021,
		KO_TOUCH_VOICE_NO_023,
		KO_TOUCH_VOICE_NO_024,
		KO_SE_START,
		KO_CHARACTER_INTRODUCTION_CLOSE,
		KO_TOUCH_VOICE_NO_005,
		KO_TOUCH_VOICE_NO_008,
		KO_TOUCH_VOICE_NO_016,
		KO_TOUCH_VOICE_NO_026,
		KO_TOUCH_VOICE_NO_027,
		KO_TOUCH_VOICE_NO_006,
		KO_TOUCH_VOICE_NO_012,
		KO_TOUCH_VOICE_NO_015,
		KO_TOUCH_VOICE_NO_017,
		KO_TOUCH_VOICE_NO_019,
		KO_TOUCH_VOICE_NO_020,
		KO_TOUCH_VOICE_NO_025,
		KO_TOUCH_VOICE_NO_028,
		KO_EKISU_INSERT,
		KO_TOUCH_VOICE_NO_002,
		KO_TOUCH_VOICE_NO_007,
		KO_TOUCH_VOICE_NO_009,
		KO_GET_VOICE_NO_001,
		KO_GET_VOICE_NO_002,
		KO_GET_VOICE_NO_003,
		KO_GET_VOICE_NO_004,
		KO_GET_VOICE_NO_005,
		KO_GET_VOICE_NO_006,
		KO_GET_VOICE_NO_007,
		KO_GET_VOICE_NO_008,
		KO_GET_VOICE_NO_009,
		KO_GET_VOICE_NO_012,
		KO_GET_VOICE_NO_013,
		KO_GET_VOICE_NO_014,
		KO_GET_VOICE_NO_015,
		KO_GET_VOICE_NO_016,
		KO_GET_VOICE_NO_017,
		KO_GET_VOICE_NO_018,
		KO_GET_VOICE_NO_019,
		KO_GET_VOICE_NO_020,
		KO_GET_VOICE_NO_021,
		KO_GET_VOICE_NO_022,
		KO_GET_VOICE_NO_023,
		KO_GET_VOICE_NO_024,
		KO_GET_VOICE_NO_025,
		KO_GET_VOICE_NO_026,
		KO_GET_VOICE_NO_027,
		KO_GET_VOICE_NO_028,
		KO_GET_VOICE_NO_029,
		KO_GET_VOICE_NO_030,
		KO_GET_VOICE_NO_031,
		KO_GET_VOICE_NO_032,
		KO_APPEAR_GHOST_SHORT,
		KO_GALVIRO_TOUCH_LIGHT,
		KO_TIME_0S,
		KO_TOUCH_MAIN,
		KO_APPEAR_VOICE_NO_001,
		KO_APPEAR_VOICE_NO_002,
		KO_APPEAR_VOICE_NO_003,
		KO_APPEAR_VOICE_NO_005,
		KO_APPEAR_VOICE_NO_006,
		KO_APPEAR_VOICE_NO_007,
		KO_APPEAR_VOICE_NO_008,
		KO_APPEAR_VOICE_NO_012,
		KO_APPEAR_VOICE_NO_013,
		KO_APPEAR_VOICE_NO_014,
		KO_APPEAR_VOICE_NO_016,
		KO_APPEAR_VOICE_NO_017,
		KO_APPEAR_VOICE_NO_019,
		KO_APPEAR_VOICE_NO_021,
		KO_APPEAR_VOICE_NO_022,
		KO_APPEAR_VOICE_NO_024,
		KO_APPEAR_VOICE_NO_025,
		KO_APPEAR_VOICE_NO_026,
		KO_APPEAR_VOICE_NO_027,
		KO_APPEAR_VOICE_NO_028,
		KO_APPEAR_VOICE_NO_030,
		KO_APPEAR_VOICE_NO_031,
		KO_APPEAR_VOICE_NO_032,

		/// <summary>
		/// Max is the entry count, not a sound; it equals the number of members above it.
		/// </summary>
		Max
	}
	
	// ＢＧＭ番号指定
	public enum eBGM
	{
		/// <summary>
		/// Values are passed as ints to SceneManager.GetBGM. KO_JINGLE_START is 6, the four jingles
		/// occupy 6 to 9, KO_JINGLE_END is 6 + eJINGLE.Max = 10 and Max is 11, so adding a jingle
		/// moves KO_JINGLE_END and Max automatically while adding a track before KO_JINGLE_START
		/// moves every jingle index.
		/// </summary>
		KO_TITLE = 0,
		KO_BGM_01,
		KO_BGM_02,
		KO_BGM_03,
		KO_BGM_SHOP,
		KO_BGM_CHARACTER,
	
		// ご挨拶の時、流すジングルの開始
		KO_JINGLE_START,
		
		// しんかしたときに流すジングル番号を指定するためのもの
		KO_JINGLE_END = KO_JINGLE_START + (int)eJINGLE.Max,
		
		/// <summary>
		/// m_PlayBGMIndex stores Max (11) to mean that nothing is playing on a line, so Max must
		/// never be passed to PlayBGM as a real track.
		/// </summary>
		Max
	}
	
	// ＢＧＭのライン数指定
	public enum eBGMLine
	{
		/// <summary>
		/// Four background lines; Update and PlayJINGLE treat LINE_3 as the jingle line, and Max
		/// (4) is also the m_EnableBGMLine value meaning no line has been selected.
		/// </summary>
		LINE_0 = 0,
		LINE_1,
		LINE_2,
		LINE_3,
	
		/// <summary>
		/// Max is the line count used to size m_AudioSourceBGM and m_PlayBGMIndex.
		/// </summary>
		Max
	}
	
	// ＳＥのライン数指定
	public enum eSELine
	{
		/// <summary>
		/// Three sound-effect lines; the index argument of PlaySE must be one of these values
		/// because it indexes m_AudioSourceSE directly.
		/// </summary>
		LINE_0 = 0,
		LINE_1,
		LINE_2,
	
		Max
	}
	
	// ジングル番号指定
	public enum eJINGLE
	{
		/// <summary>
		/// A jingle number is added to eBGM.KO_JINGLE_START to find its clip index, e.g.
		/// KO_JINGLE_BOOK_REGIST (1) becomes eBGM value 7.
		/// </summary>
		KO_ALERT_01 = 0,
		KO_JINGLE_BOOK_REGIST,
		KO_JINGLE_COMPLETE,
		KO_JINGLE_TREE_LEVELUP,
		
		Max
	}
	
	// 音量種別
	public enum eVolume
	{
		SE = 0,
		BGM,
		Master,
		
		Max
	}
	

	private const string		c_ClassName = "SoundManager";
	
	/// <summary>
	/// One AudioSource per eSELine entry, created in Start; Update rewrites their volume every
	/// frame, so volumes set elsewhere last only until the next Update.
	/// </summary>
	private AudioSource[]       m_AudioSourceSE;
	/// <summary>
	/// One AudioSource per eBGMLine entry; index 3 is the jingle line and is the only one whose
	/// volume Update never touches.
	/// </summary>
	private AudioSource[]       m_AudioSourceBGM;
	private int					m_EnableBGMLine;
	/// <summary>
	/// When true, starting a recording and finishing a capture both call
	/// SceneManager.GetPlayScript().Start; m_PlayID picks the script index, PlayID*2 on record
	/// start and PlayID*2+1 on a finished capture, e.g. play id 3 uses 6 and then 7.
	/// </summary>
	private bool				m_EnablePlayScript;
	private int					m_PlayID;
	/// <summary>
	/// A one-element array so it can be passed by ref to the play script; null means no wave
	/// session, and Update only drives element 0.
	/// </summary>
	private WaveData[]			m_WaveData;
	/// <summary>
	/// Clip built from the captured or loaded samples. CheckRecPlay treats null as playback not yet
	/// started, and CheckRecord sets it back to null each time a capture finishes.
	/// </summary>
	private AudioClip			m_WaveClip;
	/// <summary>
	/// Separate source for wave playback, outside the SE and BGM arrays, so Update's volume
	/// handling never changes it.
	/// </summary>
	private AudioSource			m_WaveControl;
	/// <summary>
	/// Per SE line, the enable_effect_jingle value of the last PlaySE on that line; true lets
	/// Update duck the line to one eighth while a jingle plays.
	/// </summary>
	private bool[]				m_EnableEffectJingleSE;
	/// <summary>
	/// eBGM id last started on each line, or eBGM.Max when idle; PlayBGM compares against it to
	/// avoid restarting the same track, and StopBGM only stops a line whose id matches.
	/// </summary>
	private int[]				m_PlayBGMIndex;
	/// <summary>
	/// Result of the last microphone probe made in Start or EnableExecute; IsConnectedMic returns
	/// it.
	/// </summary>
	private bool				m_MicConnected;
	/// <summary>
	/// Capabilities of the first microphone device as reported by Microphone.GetDeviceCaps, with 0
	/// and 0 turned into a maximum of 44100.
	/// </summary>
	private int					m_FreqMin;
	private int					m_FreqMax;


	/// <summary>
	/// Unity calls Start once before the first Update, which is why Update can index the arrays
	/// built here without null checks.
	/// </summary>
	void Start()
	{
		// The probe needs both at least one device and a true result from
		// NativePlugin.EnableMicrophone before the connected flag is set and capabilities are
		// read.
		m_FreqMin = 0;
		m_FreqMax = 0;
		m_MicConnected = false;
		
		// マイクの接続確認
		if(Microphone.devices.Length <= 0)
		{
			m_MicConnected = false;
		}
		else if(NativePlugin.EnableMicrophone())
		{
			m_MicConnected = true;
			
			// Every device's capabilities are queried, but only the values of device 0 are kept.
			for(int i = 0; i < Microphone.devices.Length; i++)
			{
				int freq_min;
				int freq_max;
				Microphone.GetDeviceCaps(Microphone.devices[i], out freq_min, out freq_max);
				
				// 一つ目のマイクの周波数を格納する
				if(i == 0)
				{
					m_FreqMin = freq_min;
					m_FreqMax = freq_max;
					
					// ビルトインマイク対応処理
					if(m_FreqMin == 0 && m_FreqMax == 0)
					{
						// Microphone.GetDeviceCaps reports 0 and 0 for a device that accepts any
						// rate, so 44100 is chosen as a concrete maximum.
						m_FreqMax = 44100;
					}
				}
			}
		}
		
		// The audio property is the GameObject's AudioSource if it has one. The eight sources and
		// both AudioSource arrays are only created when the object starts with no AudioSource, so
		// it must not carry one beforehand.
		if(audio == null)
		{
			// ＳＥ用
			m_AudioSourceSE = new AudioSource[(int)eSELine.Max];
			
			for(int i = 0; i < (int)eSELine.Max; i++)
			{
				// AddComponent is called once per line, so the object ends with 3 SE sources, 4
				// BGM sources and 1 wave source, eight in total.
				m_AudioSourceSE[i] = gameObject.AddComponent<AudioSource>();
				m_AudioSourceSE[i].pitch = 1.0f;
				m_AudioSourceSE[i].volume = 1.0f;
			}
			
			// ＢＧＭ用
			m_AudioSourceBGM = new AudioSource[(int)eBGMLine.Max];
			
			for(int i = 0; i < (int)eBGMLine.Max; i++)
			{
				m_AudioSourceBGM[i] = gameObject.AddComponent<AudioSource>();
				m_AudioSourceBGM[i].pitch = 1.0f;
				m_AudioSourceBGM[i].volume = 1.0f;
			}
			
			// No line selected yet; see m_EnableBGMLine for what Update does in this state.
			m_EnableBGMLine = (int)eBGMLine.Max;
			m_EnablePlayScript = false;
			m_PlayID = 0;
			
			// 波形再生用
			m_WaveData = null;
			m_WaveClip = null;
			// The wave source is created here together with the others, and PlayWaveControl and
			// CheckRecPlay rely on it being non-null.
			m_WaveControl = gameObject.AddComponent<AudioSource>();
			m_WaveControl.pitch = 1.0f;
			m_WaveControl.volume = 1.0f;
		}
		
		// Every SE line starts ducked during jingles until a PlaySE call with enable_effect_jingle
		// false clears its flag.
		m_EnableEffectJingleSE = new bool[(int)eSELine.Max];
		
		for(int i = 0; i < (int)eSELine.Max; i++)
		{
			m_EnableEffectJingleSE[i] = true;
		}
		
		m_PlayBGMIndex = new int[(int)eBGMLine.Max];
		
		for(int i = 0; i < (int)eBGMLine.Max; i++)
		{
			// eBGM.Max marks each line idle, so the first PlayBGM of any track is never skipped.
			m_PlayBGMIndex[i] = (int)eBGM.Max;
		}
	}
	
	void LateUpdate()
	{
	}
	
	void FixedUpdate()
	{
	}
	
	/// <summary>
	/// Runs each frame: first the wave session, then the volume and mute of the SE and BGM lines.
	/// </summary>
	void Update()
	{
		// The recording state machine and its automatic replay only advance while a session
		// exists, and only for element 0.
		if(m_WaveData != null)
		{
			m_WaveData[0].CheckRecord();
			m_WaveData[0].CheckRecPlay();
		}
		
		// m_PlayTime counts seconds of wave playback for GetPlayWaveControlTime; CheckRecPlay also
		// uses the same field as a waiting timer before it starts playback.
		if(m_WaveData != null && m_WaveControl != null && m_WaveControl.isPlaying)
		{
			m_WaveData[0].m_PlayTime += Time.deltaTime;
		}
		
		// ジングル用のライン
		int jingle_line = (int)eBGMLine.LINE_3;
		
		// While LINE_3 plays a jingle, effects and background music are pulled down; the jingle
		// line itself is never changed here.
		if(m_AudioSourceBGM[jingle_line].isPlaying)
		{
			// ジングル再生中はＳＥの音量を抑える
			for(int i = 0; i < (int)eSELine.Max; i++)
			{
				// Ducked lines play at 0.125 of the SE output level, e.g. a level of 0.8 gives
				// 0.1, while lines whose last PlaySE passed false stay at the full level.
				if(m_EnableEffectJingleSE[i])
				{
					m_AudioSourceSE[i].volume = 0.125f * SceneManager.GetSeOutputLevel();
				}
				else
				{
					m_AudioSourceSE[i].volume = 1.0f * SceneManager.GetSeOutputLevel();
				}
			}
			
			if(m_EnableBGMLine < jingle_line)
			{
				for(int i = 0; i < jingle_line; i++)
				{
					if(m_AudioSourceBGM[i].isPlaying)
					{
						// SetBGMMute returns early when SceneManager.EnableBGM() is false, so in
						// that state these mute changes do nothing.
						if(i == m_EnableBGMLine)
						{
							m_AudioSourceBGM[i].volume = 0.1f * SceneManager.GetBgmOutputLevel();
							SetBGMMute((eBGMLine)i, false);
						}
						else
						{
							SetBGMMute((eBGMLine)i, true);
						}
					}
				}
			}
			else
			{
				// With no line selected, every playing line below the jingle line is silenced by
				// volume rather than by mute.
				for(int i = 0; i < jingle_line; i++)
				{
					if(m_AudioSourceBGM[i].isPlaying)
					{
						m_AudioSourceBGM[i].volume = 0.0f;
					}
				}
			}
		}
		else
		{
			// Without a jingle every SE line returns to the full SE output level, whatever its
			// ducking flag says.
			for(int i = 0; i < (int)eSELine.Max; i++)
			{
				m_AudioSourceSE[i].volume = 1.0f * SceneManager.GetSeOutputLevel();
			}
			
			// Same selection rule as above, but the chosen line plays at full level instead of one
			// tenth.
			if(m_EnableBGMLine < jingle_line)
			{
				for(int i = 0; i < jingle_line; i++)
				{
					if(m_AudioSourceBGM[i].isPlaying)
					{
						if(i == m_EnableBGMLine)
						{
							// This overrides any volume given to PlayBGM or SetBGMVolume for the
							// selected line on every frame.
							m_AudioSourceBGM[i].volume = 1.0f * SceneManager.GetBgmOutputLevel();
							SetBGMMute((eBGMLine)i, false);
						}
						else
						{
							SetBGMMute((eBGMLine)i, true);
						}
					}
				}
			}
			else
			{
				for(int i = 0; i < jingle_line; i++)
				{
					if(m_AudioSourceBGM[i].isPlaying)
					{
						m_AudioSourceBGM[i].volume = 0.0f;
					}
				}
			}
		}
	}
	
	// ＢＧＭを全て止める
	public static void OffBGM()
	{
		// Stops all four lines including the jingle line, marks each idle and clears the line
		// selection.
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		for(int i = 0; i < (int)eBGMLine.Max; i++)
		{
			manager.m_AudioSourceBGM[i].Stop();
			// Multiplying by zero makes the volume 0 regardless of the output level.
			manager.m_AudioSourceBGM[i].volume = 0.0f * SceneManager.GetBgmOutputLevel();
			manager.m_PlayBGMIndex[i] = (int)eBGM.Max;
		}
		
		manager.m_EnableBGMLine = (int)eBGMLine.Max;
	}
	
	public static void OnBGM()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		for(int i = 0; i < (int)eBGMLine.Max; i++)
		{
			manager.m_AudioSourceBGM[i].volume = 1.0f * SceneManager.GetBgmOutputLevel();
		}
	}
	
	public static void OffSE()
	{
		// Sets SE volume to zero, but Update resets every SE line to its level on the next frame.
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		for(int i = 0; i < (int)eSELine.Max; i++)
		{
			manager.m_AudioSourceSE[i].volume = 0.0f * SceneManager.GetSeOutputLevel();
		}
	}
	
	public static void OnSE()
	{
		// Sets each SE line to the full output level; Update rewrites the same lines every frame
		// anyway.
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		for(int i = 0; i < (int)eSELine.Max; i++)
		{
			manager.m_AudioSourceSE[i].volume = 1.0f * SceneManager.GetSeOutputLevel();
		}
	}
	
	public static bool IsConnectedMic()
	{
		// Reads the cached flag; it does not probe the hardware again.
		return SingletonMonoBehaviour<SoundManager>.Instance.m_MicConnected;
	}
	
	// マイクの接続を再確認する
	public static void EnableExecute()
	{
		// Repeats the probe from Start. When devices exist but NativePlugin.EnableMicrophone
		// returns false, the flag and the stored capabilities keep their previous values.
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(Microphone.devices.Length <= 0)
		{
			manager.m_MicConnected = false;
		}
		else if(NativePlugin.EnableMicrophone())
		{
			// Only device 0's capabilities are stored, with the same 0 and 0 to 44100 rule as in
			// Start.
			manager.m_MicConnected = true;
			
			for(int i = 0; i < Microphone.devices.Length; i++)
			{
				int freq_min;
				int freq_max;
				Microphone.GetDeviceCaps(Microphone.devices[i], out freq_min, out freq_max);
				
				if(i == 0)
				{
					manager.m_FreqMin = freq_min;
					manager.m_FreqMax = freq_max;
					
					// ビルトインマイク対応処理
					if(manager.m_FreqMin == 0 && manager.m_FreqMax == 0)
					{
						manager.m_FreqMax = 44100;
					}
				}
			}
		}
	}
	
	public static void PlaySE(eSE se_id, int index = 0, float volume = 1.0f, float delay = 0.0f, bool enable_effect_jingle = true)
	{
		// Nothing plays while SceneManager.EnableSE() is false, and the ducking flag is left
		// unchanged.
		if(!SceneManager.EnableSE())
		{
			return;
		}
		
		// A null clip for the id makes the call a silent no-op.
		AudioClip clip = SceneManager.GetSE((int)se_id);
		
		if(clip != null)
		{
			// index must be 0 to 2; it is used directly as an array index without the range check
			// PlayBGM applies to its line.
			SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
			// PlayOneShot lets several effects overlap on the same line; its volume argument is a
			// per-shot scale applied on top of the source volume that Update sets.
			manager.m_AudioSourceSE[index].PlayOneShot(clip, volume * SceneManager.GetSeOutputLevel());
			// The flag is per line, so the latest PlaySE on a line decides whether that line is
			// ducked during jingles.
			manager.m_EnableEffectJingleSE[index] = enable_effect_jingle;
		}
	}
	
	public static void PlayBGM(eBGMLine line, eBGM bgm_id, bool is_force = false, float volume = 1.0f, bool is_loop = true)
	{
		// Returns before touching any state when background music is disabled.
		if(!SceneManager.EnableBGM())
		{
			return;
		}
		
		// Out-of-range lines are ignored instead of indexing past the arrays.
		if((int)line >= (int)eBGMLine.Max)
		{
			return;
		}
		
		// Unless is_force is set, asking for the id already recorded on the line returns early,
		// e.g. two calls of PlayBGM(LINE_0, KO_BGM_01) start the track only once.
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		// 同じＢＧＭが再生中なら何もしない
		if(!is_force && manager.m_PlayBGMIndex[(int)line] == (int)bgm_id)
		{
			return;
		}
		
		// A null clip leaves both the source and the recorded id unchanged.
		AudioClip clip = SceneManager.GetBGM((int)bgm_id);
		
		if(clip != null)
		{
			// Replacing the clip on a line stops whatever that source was playing.
			manager.m_AudioSourceBGM[(int)line].clip = clip;
			manager.m_AudioSourceBGM[(int)line].loop = is_loop;
			manager.m_AudioSourceBGM[(int)line].volume = volume * SceneManager.GetBgmOutputLevel();
			manager.m_AudioSourceBGM[(int)line].Play();
			// The id is recorded only after Play, so the skip check reflects what was actually
			// started.
			manager.m_PlayBGMIndex[(int)line] = (int)bgm_id;
		}
	}
	
	public static void StopBGM(eBGMLine line, eBGM bgm_id)
	{
		// Both the enable check and the range check mirror PlayBGM.
		if(!SceneManager.EnableBGM())
		{
			return;
		}
		
		if((int)line >= (int)eBGMLine.Max)
		{
			return;
		}
		
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		// Nothing happens unless the line both has this id recorded and is still playing. A
		// finished non-looping clip keeps its id, so a later PlayBGM of the same id needs
		// is_force; PlayJINGLE passes true by default.
		if(manager.m_PlayBGMIndex[(int)line] == (int)bgm_id && manager.m_AudioSourceBGM[(int)line].isPlaying)
		{
			// The volume is zeroed before Stop, and the id is cleared so the next PlayBGM on the
			// line is never skipped.
			manager.m_AudioSourceBGM[(int)line].volume = 0.0f;
			manager.m_AudioSourceBGM[(int)line].Stop();
			manager.m_PlayBGMIndex[(int)line] = (int)eBGM.Max;
		}
	}
	
	public static void SetBGMVolume(eBGMLine line, float volume)
	{
		if(!SceneManager.EnableBGM())
		{
			return;
		}
		
		if((int)line >= (int)eBGMLine.Max)
		{
			return;
		}
		
		SingletonMonoBehaviour<SoundManager>.Instance.m_AudioSourceBGM[(int)line].volume = volume * SceneManager.GetBgmOutputLevel();
	}
	
	public static void SetSEMute(bool flag)
	{
		if(!SceneManager.EnableSE())
		{
			return;
		}
		
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		for(int i = 0; i < (int)eSELine.Max; i++)
		{
			// Mute is separate from volume, so Update's per-frame volume writes do not undo it.
			manager.m_AudioSourceSE[i].mute = flag;
		}
	}
	
	public static void SetBGMMute(eBGMLine line, bool flag)
	{
		if(!SceneManager.EnableBGM())
		{
			return;
		}
		
		if((int)line >= (int)eBGMLine.Max)
		{
			return;
		}
		
		SingletonMonoBehaviour<SoundManager>.Instance.m_AudioSourceBGM[(int)line].mute = flag;
	}
	
	public static void SetEnableBGMLine(eBGMLine line)
	{
		SingletonMonoBehaviour<SoundManager>.Instance.m_EnableBGMLine = (int)line;
	}
	
	// ジングルはＢＧＭの最後のラインで再生する
	public static void PlayJINGLE(eJINGLE jingle_id, bool is_force = true, float volume = 1.0f)
	{
		// Jingles always use LINE_3 and never loop, e.g. KO_JINGLE_COMPLETE (2) plays eBGM value
		// 8; is_force defaults to true so a finished jingle can start again although its id is
		// still recorded.
		PlayBGM(eBGMLine.LINE_3, (eBGM)((int)eBGM.KO_JINGLE_START + (int)jingle_id), is_force, volume, false);
	}
	
	public static void StopJINGLE(eJINGLE jingle_id)
	{
		// Stops only if this jingle is the one recorded on LINE_3 and it is still playing.
		StopBGM(eBGMLine.LINE_3, (eBGM)((int)eBGM.KO_JINGLE_START + (int)jingle_id));
	}
	
	// 録音(0)または波形再生(1)を開始する
	public static void PlayWaveControl(int kind)
	{
		// kind 0 starts a recording session and kind 1 plays a stored voice file; any other value
		// only stops the wave source.
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		// Any current wave playback is stopped first so that a new clip or recording does not
		// overlap it.
		if(manager.m_WaveControl.isPlaying)
		{
			manager.m_WaveControl.Stop();
		}
		
		bool is_record = false;
		bool is_play = false;
		
		switch(kind)
		{
		case 0:
			// A new WaveData replaces any previous one, with a 1.0 s buffer of 44100 zeroed
			// samples from the constructor.
			manager.m_WaveData = new WaveData[1];
			manager.m_WaveData[0] = new WaveData(1.0f, 44100, 16, 1, 0.1f, 500.0f, 0.1f);
			// Fills m_EnableMicrophone and m_MicFreqMax; with no device StartRecord below returns
			// false and CheckRecord stays in its no-microphone branch.
			manager.m_WaveData[0].CheckMicrophone();
			// StartRecord refuses while the default device (null) is already recording, so any
			// running capture is ended first.
			if(Microphone.IsRecording(null))
			{
				Microphone.End(null);
			}
			// Records at the first device's maximum rate into a 1 second looping clip that
			// CheckRecord reads every frame.
			manager.m_WaveData[0].StartRecord(manager.m_WaveData[0].m_MicFreqMax, 1);
			
			// プレイ用スクリプトが有効になっている場合
			if(manager.m_EnablePlayScript)
			{
				// The play script receives the session array by ref at index PlayID*2 before any
				// audio is captured.
				SceneManager.GetPlayScript().Start(SceneManager.GetPlayScriptIndex(manager.m_PlayID * 2), ref manager.m_WaveData);
			}
			
			is_record = true;
			break;
			
		case 1:
			manager.m_WaveData = new WaveData[1];
			// Length 0 here, so no buffer is allocated; ReadWave then sets format, length and
			// samples from the file.
			manager.m_WaveData[0] = new WaveData(0.0f, 44100, 16, 1, 0.1f, 500.0f, 0.1f);
			// If the file is not found, ReadWave leaves m_Length at 0 and m_Data null.
			manager.m_WaveData[0].ReadWave("ko_voice_011.wav");
			
			is_play = true;
			break;
			
		default:
			break;
		}
		
		if(is_record)
		{
			// Recording sessions get m_ControlKind 0, which decides whether EndPlaying can act
			// without a microphone.
			manager.m_WaveData[0].m_RecTime = 0.0f;
			manager.m_WaveData[0].m_ControlKind = kind;
		}
		
		if(is_play)
		{
			WaveData wave_data = manager.m_WaveData[0];
			
			// AudioClip.Create takes a length in frames, so interleaved samples are divided by the
			// channel count, e.g. 88200 stereo samples give 44100 frames.
			manager.m_WaveClip = AudioClip.Create("WaveClip", wave_data.m_Length / wave_data.m_Channel, wave_data.m_Channel, wave_data.m_SamplingRate, false, false);
			// SetData copies the interleaved floats into the clip starting at frame 0.
			manager.m_WaveClip.SetData(wave_data.m_Data, 0);
			manager.m_WaveControl.clip = manager.m_WaveClip;
			manager.m_WaveControl.Play();
			
			// The timer restarts so GetPlayWaveControlTime counts from this playback.
			wave_data.m_PlayTime = 0.0f;
			wave_data.m_ControlKind = kind;
		}
	}
	
	public static void StopWaveControl()
	{
		// Playback and recording are ended through m_WaveData[0], so these calls must come before
		// DestoryWaveControl, which sets m_WaveData to null; with no session they return false and
		// leave the wave source alone.
		EndPlayingWaveControl();
		// EndRecord ends the default microphone only when that WaveData found a microphone.
		EndRecordWaveControl();
		DisablePlayScript();
		// The play script is told to stop after the flag is cleared, so no finished capture can
		// start it again.
		SceneManager.GetPlayScript().ForcedTermination();
		// Last step: frees the session's clips and buffers, after which Update stops driving the
		// recorder.
		DestoryWaveControl();
	}
	
	public static void EnablePlayScript(int play_id)
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		// Must be set before PlayWaveControl(0) for the first script start to happen; it is also
		// read when each capture finishes.
		manager.m_EnablePlayScript = true;
		manager.m_PlayID = play_id;
	}
	
	public static void DisablePlayScript()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		// Clearing the id to 0 means a later GetPlayID returns 0 even while a session exists.
		manager.m_EnablePlayScript = false;
		manager.m_PlayID = 0;
	}
	
	public static bool IsPlayWaveControl()
	{
		// Reports the wave source itself, whether the playback came from a file or from a finished
		// capture.
		return SingletonMonoBehaviour<SoundManager>.Instance.m_WaveControl.isPlaying;
	}
	
	public static float GetPlayWaveControlTime()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		// Each accessor below returns a neutral default when there is no session, so callers can
		// poll it every frame.
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_PlayTime;
		}
		
		return 0.0f;
	}
	
	public static bool IsRecWaveControl()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_IsRecording;
		}
		
		return false;
	}
	
	public static float GetRecWaveControldBNow()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// The loudest band-limited spectrum bin of the latest frame, between -120 and 0 dB.
			return manager.m_WaveData[0].m_dBNow;
		}
		
		// -120 dB matches the floor CheckFFTdB clamps to, so no session reads as silence.
		return -120.0f;
	}
	
	public static bool EndPlayingWaveControl()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// Stops the manager's wave source through the session; false when there is no session
			// or nothing was stopped.
			return manager.m_WaveData[0].EndPlaying();
		}
		
		return false;
	}
	
	public static bool EndRecordWaveControl()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// Ends the microphone only when the session found one; false otherwise.
			return manager.m_WaveData[0].EndRecord();
		}
		
		return false;
	}
	
	public static bool DestoryWaveControl()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// Releases nested buffers and destroys the recording clip before the references are
			// dropped.
			manager.m_WaveData[0].DestroyData();
			manager.m_WaveData[0] = null;
			// Setting the array to null is what stops Update from calling CheckRecord and
			// CheckRecPlay.
			manager.m_WaveData = null;
			
			return true;
		}
		
		return false;
	}
	
	public static bool IsAutoRecWaveControl()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_IsAutoRecording;
		}
		
		return false;
	}
	
	public static bool IsEndRecording()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// m_EndRecording counts frames on which the end condition held; any count from 1
			// reports the end as begun.
			return manager.m_WaveData[0].m_EndRecording >= 1;
		}
		
		// With no session, recording is reported as ended.
		return true;
	}
	
	public static float GetAutoRecWaveControlTime()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_AutoRecTime;
		}
		
		return 0.0f;
	}
	
	public static int GetPlayID()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// The stored id is returned only while a session exists, otherwise 0.
			return manager.m_PlayID;
		}
		
		return 0;
	}
	
	public static bool DoneAutoRecWaveControl()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// True from the end of a capture until its replay has finished and recording restarts.
			return manager.m_WaveData[0].m_DoneAutoRecording;
		}
		
		return false;
	}
	
	public static float GetEnableAutoRecWaveControlStartdB()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_EnableAutoRecStartdB;
		}
		
		return 0.0f;
	}
	
	public static float GetEnableAutoRecWaveControlStartTime()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_EnableAutoRecStartTime;
		}
		
		return 0.0f;
	}
	
	public static float GetEnableAutoRecWaveControlEnddB()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_EnableAutoRecEnddB;
		}
		
		return 0.0f;
	}
	
	public static float GetEnableAutoRecWaveControlEndTime()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_EnableAutoRecEndTime;
		}
		
		return 0.0f;
	}
	
	public static float GetAutoRecWaveControlStartTime()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_AutoRecStartTime;
		}
		
		return 0.0f;
	}
	
	public static float GetAutoRecWaveControlEndTime()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_AutoRecEndTime;
		}
		
		return 0.0f;
	}
	
	public static long GetAutoRecWaveControlMaleNum()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// Counts of loud spectrum bins at or below the 800 Hz border bin, accumulated since
			// StartRecord.
			return manager.m_WaveData[0].m_MaleNum;
		}
		
		return 0;
	}
	
	public static long GetAutoRecWaveControlFeMaleNum()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			return manager.m_WaveData[0].m_FeMaleNum;
		}
		
		return 0;
	}
	
	public static bool IsAutoRecWaveControlFeMale()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// Female only when strictly more bins lay above the border than below; a tie counts as
			// male.
			return manager.m_WaveData[0].m_MaleNum < manager.m_WaveData[0].m_FeMaleNum;
		}
		
		return false;
	}
	
	public static float GetTrollWaveControlStartTime()
	{
		SoundManager manager = SingletonMonoBehaviour<SoundManager>.Instance;
		
		if(manager.m_WaveData != null && manager.m_WaveData[0] != null)
		{
			// Copied from the first captured part when a capture finishes, so the play script can
			// set it there.
			return manager.m_WaveData[0].m_TrollStartTime;
		}
		
		return 0.0f;
	}
	
	// 波形ファイルのヘッダ情報
	private class WaveInfo
	{
		public byte[]	m_RiffChunkID;
		public int		m_RiffChunkSize;
		public byte[]	m_RiffFormatType;
		public byte[]	m_FormatChunkID;
		public int		m_FormatChunkSize;
		public short	m_FormatID;
		public short	m_Channel;
		public int		m_SamplingRate;
		public int		m_DataRate;
		public short	m_BlockSize;
		public short	m_SamplingBit;
		public byte[]	m_DataChunkID;
		public int		m_DataChunkSize;
		
		public WaveInfo()
		{
			// Four-byte identifiers are kept as byte arrays; the numeric fields follow the order
			// in which ReadWave reads them.
			m_RiffChunkID = new byte[4];
			m_RiffChunkSize = 0;
			m_RiffFormatType = new byte[4];
			m_FormatChunkID = new byte[4];
			m_FormatChunkSize = 0;
			m_FormatID = 0;
			m_Channel = 0;
			m_SamplingRate = 0;
			m_DataRate = 0;
			m_BlockSize = 0;
			m_SamplingBit = 0;
			m_DataChunkID = new byte[4];
			m_DataChunkSize = 0;
			
			for(int i = 0; i < 4; i++)
			{
				m_RiffChunkID[i] = 0;
				m_RiffFormatType[i] = 0;
				m_FormatChunkID[i] = 0;
				m_DataChunkID[i] = 0;
			}
		}
		
		// ヘッダのバイト数
		public int GetSize()
		{
			// 4+4+4+4+4+2+2+4+4+2+2+4+4 = 44 bytes, the header length WriteWave reserves before
			// the samples.
			int size = 0;
			
			size += 4;		// m_RiffChunkID
			size += 4;		// m_RiffChunkSize
			size += 4;		// m_RiffFormatType
			size += 4;		// m_FormatChunkID
			size += 4;		// m_FormatChunkSize
			size += 2;		// m_FormatID
			size += 2;		// m_Channel
			size += 4;		// m_SamplingRate
			size += 4;		// m_DataRate
			size += 2;		// m_BlockSize
			size += 2;		// m_SamplingBit
			size += 4;		// m_DataChunkID
			size += 4;		// m_DataChunkSize
			
			// ReadWave reads these fields back to back without checking the chunk identifiers, so
			// it expects the RIFF header, a 16-byte fmt chunk, then the data chunk.
			return size;
		}
	}


	// 波形出力
	public class WaveData
	{
		//　波形作成時のプレイ時間
		public float m_PlaySec;			
		
		// サンプリング周波数
		public int m_SamplingRate;		
		
		// 量子化ビット数
		public int m_SamplingBit;		
		
		//　波形作成時の振幅(0～1.0の範囲)
		public float m_Amplitude;	
		
		//　波形作成時の周波数(Hz)
		public float m_Frequency;			
		
		// オーディオチャンネル
		public int m_Channel;			
		
		// 波形データ配列要素数
		public int m_Length;			
		
		//　波形データ
		public float[] m_Data;
	
		//　現ボリュームを変換するゲイン量を記憶
		// （ボリュームは int で記憶しているが、国際化対応のためにゲインを足しこむ計算を行っている）
		public float m_Gain;
		
		// プレイ時間
		public float m_PlayTime;
		
		// 再生操作(0)、録音操作(1)、録音即時再生操作(2)を切り替える
		public int m_ControlKind;
		
		// マイク使用可能かどうか
		public bool m_EnableMicrophone;
		
		// マイクの接続台数
		public int m_MicrophoneNum;
		
		// マイクの最小値と最大値
		public int m_MicFreqMin;
		/// <summary>
		/// Filled by CheckMicrophone from device 0, with 0 and 0 becoming 44100; used as the
		/// recording rate and as the rate of the m_CheckFFT and captured-part WaveData objects.
		/// </summary>
		public int m_MicFreqMax;
		
		// 録音中かどうか
		public bool m_IsRecording;
		
		// 録音時間
		public float m_RecTime;
		
		// 今の録音の録音音量（デシベル単位）
		public float m_dBNow;
		
		// 録音の録音音量の最小値（デシベル単位）
		public float m_dBMin;
		
		// 録音の録音音量の最大値（デシベル単位）
		public float m_dBMax;
		
		// 録音情報
		public AudioClip m_RecClip;
		public AudioClip m_PlayClip;
		
	
		// AUTOREQ
		
		// AUTOREQ 録音中かどうか
		public bool m_IsAutoRecording;
		
		// AUTOREQ 終了したかどうか
		public bool m_DoneAutoRecording;
		
		// AUTOREQ 終了したかどうか
		public int m_EndRecording;
		
		// AUTOREQ 喋りだしの時間
		public float m_AutoRecStartTime;
		
		// AUTOREQ 喋り終わりの時間
		public float m_AutoRecEndTime;
		
		// AUTOREQ 録音時間
		public float m_AutoRecTime;
		
		// AUTOREQ 録音データ
		public float[] m_AutoRecData;
		
		// AUTOREQ 録音選抜ポイント
		public int m_AutoRecPos;
		/// <summary>
		/// When positive, a capture also ends once m_AutoRecData holds this many samples;
		/// StartRecord sets it to 0, which disables the limit.
		/// </summary>
		public int m_AutoRecPosMax;
		
		// AUTOREQ 録音時間
		public int m_RecSec;
		
		// AUTOREQ 録音選抜ポイント
		public int m_RecPosBack;
		/// <summary>
		/// Latest Microphone.GetPosition value; in the looping clip it drops back toward 0 each
		/// lap, and m_RecPosBack keeps the previous frame's value so CheckRecord can see the wrap.
		/// </summary>
		public int m_RecPos;
		/// <summary>
		/// Toggled between 0 and 1 on each wrap, so m_RecData[m_RecDataIndex] is the current lap
		/// and the other slot the previous one.
		/// </summary>
		public int m_RecDataIndex;
		
		// AUTOREQ 録音データ配列
		public float[][] m_RecData;
		
		// AUTOREQ チェック用
		public WaveData m_CheckFFT;
		
		// AUTOREQ リプレイ用
		public WaveData[] m_AutoRec;
		
		// AUTOREQ トロール用
		public WaveData[] m_Troll;
		
		// AUTOREQ トロール用
		public int m_TrollIndex;
		
		// AUTOREQ 録音開始直前の録音データ配列
		public float[] m_ReserveAutoRecData;
		/// <summary>
		/// Clip position reached by the last ReserveAutoRecording call, used to append only newer
		/// samples.
		/// </summary>
		public int m_ReserveAutoRecPos;
		
		// AUTOREQ 女性かどうか
		public bool m_IsFeMale;
		
		// AUTOREQ 男性・女性の度合い
		public long m_MaleNum;
		/// <summary>
		/// Counters of loud bins above and at or below the border bin, summed over every analysed
		/// frame of the recording.
		/// </summary>
		public long m_FeMaleNum;
		
		// AUTOREQ 音声区間検出
		public float m_EnableAutoRecStartdB;
		/// <summary>
		/// Level below which a frame counts toward ending the capture.
		/// </summary>
		public float m_EnableAutoRecEnddB;
		/// <summary>
		/// Seconds of consecutive frames at or above the start level needed before a capture
		/// begins.
		/// </summary>
		public float m_EnableAutoRecStartTime;
		/// <summary>
		/// Seconds of consecutive quiet frames that end a capture; also part of the default
		/// fade-out time.
		/// </summary>
		public float m_EnableAutoRecEndTime;
		
		// AUTOREQ リアクション検出
		public float m_EnableReactiondB;
		/// <summary>
		/// Seconds the reaction condition must hold before m_IsNoReactionPlay is cleared.
		/// </summary>
		public float m_EnableReactionStartTime;
		/// <summary>
		/// While still true when a capture ends, and a file name is set, the first part is replaced
		/// by that file instead of the captured voice.
		/// </summary>
		public bool m_IsNoReactionPlay;
		/// <summary>
		/// Name passed to ReadWave for the replacement voice; null disables the replacement.
		/// </summary>
		public string m_NoReactionWaveFileName;
		/// <summary>
		/// Gain applied to the replacement voice after it is read.
		/// </summary>
		public float m_NoReactionGain;
		/// <summary>
		/// Seconds the reaction condition has held so far; reset to 0 whenever it fails.
		/// </summary>
		public float m_ReactionTime;
		
		// AUTOREQ 分割数
		public int m_WordSplitNum;
		/// <summary>
		/// When greater than 1, silences inside a capture split it into at most this many parts;
		/// m_WordSplitNum counts split points found so far.
		/// </summary>
		public int m_WordSplitMax;
		
		// AUTOREQ 無音検出
		public float m_EnableSilencedB;
		/// <summary>
		/// Quiet level and minimum gap length, -50 dB and 0.3 s by default, for finding split
		/// points.
		/// </summary>
		public float m_EnableSilenceStartTime;
		/// <summary>
		/// When true and at least two parts exist, the parts are reordered by the shuffle built at
		/// the end of a capture.
		/// </summary>
		public bool m_IsWordReplace;
		public float m_SilenceTime;
		/// <summary>
		/// Split times in seconds from capture start; the array must be allocated by the caller
		/// with at least m_WordSplitMax - 1 entries, otherwise no split points are stored.
		/// </summary>
		public float[] m_WordSplitTime;
		public float[] m_WordSoundLessStartTime;
		public float[] m_WordSoundLessEndTime;
		
		// AUTOREQ 録音開始直前の録音時間
		public float m_ReserveAutoRecTime;
		
		// AUTOREQ 録音時の利得
		public float m_AutoRecGain;
        /// <summary>
        /// Fade lengths in seconds; the fade-out default is 1 + end time / 2, e.g. 1 + 1.0 / 2 =
        /// 1.5.
        /// </summary>
        public float m_AutoRecFadeInTime;
        public float m_AutoRecFadeOutTime;
        /// <summary>
        /// Seconds CheckRecPlay waits after a capture before playing it; copied onto the first part
        /// when the capture ends.
        /// </summary>
        public float m_AutoRecPlayStartTime;
		
		// AUTOREQ 録音時のトロール制御
		public float m_TrollStartTime;
	
	
		public struct RM_INFO
		{
			/// <summary>
			/// Parameters for ReflectRingModulation, whose sine uses this rate rather than the
			/// wave's own m_SamplingRate.
			/// </summary>
			public float	m_SamplingRate;
			public float	m_Amplitude;
			public float	m_Frequency;
			
			public RM_INFO(float samplingrate, float amplitude, float frequency)
			{
				m_SamplingRate = samplingrate;
				m_Amplitude = amplitude;
				m_Frequency = frequency;
			}
		};
	
		//　再生速度変更用の情報を格納する構造体
		public struct PCM_INFO
		{
			/// <summary>
			/// The speed rate decides the branch in ReflectChangePlaySpeed and
			/// ReflectChangePitchShift: above 1 shortens, below 1 lengthens. The other rates are
			/// fractions of a second multiplied by m_SamplingRate, e.g. 0.01 at 44100 gives a
			/// 441-sample correlation window.
			/// </summary>
			public float m_PlaySpeedRate;						// 再生速度倍率		
			public float m_CorrelationFunctionSizeRate;			// 相関関数の範囲指定		
			public float m_SearchPeakMinRate;					// 最大点検索範囲(min)	
			public float m_SearchPeakMaxRate;					// 最大点検索範囲(max)	
			public float m_Pitch;								// ピッチ
			
			public PCM_INFO(float play_speed_rate, float correlation_function_size_rate, float search_peak_min_rate, float search_peak_max_rate, float pitch = 1.0f)
			{
				m_PlaySpeedRate = play_speed_rate;
				m_CorrelationFunctionSizeRate = correlation_function_size_rate;
				m_SearchPeakMinRate = search_peak_min_rate;
				m_SearchPeakMaxRate = search_peak_max_rate;
				m_Pitch = pitch;
			}
		};
	
	
		//　コンストラクタ
		public WaveData(float play_sec = 0.0f, int sampling_rate = 44100, int sampling_bit = 16, int channel = 1, float amplitude = 0.1f, float frequency = 500.0f, float gain = 0.1f, float[] wave_data = null)
		{
			// Fields are set before MakeData, which allocates play_sec times rate times channel
			// zeroed samples; play_sec 0 leaves m_Data null and m_Length 0.
			m_PlaySec = play_sec;	
			m_SamplingRate = sampling_rate;	
			m_SamplingBit = sampling_bit;	
			m_Amplitude = amplitude;				
			m_Frequency = frequency;					
			m_Channel = channel;	
			MakeData(m_PlaySec, m_SamplingRate, m_SamplingBit, m_Channel);		
	
			if(wave_data != null)
			{
				if(m_Data == null)
				{
					m_Data = new float[1];
				}
				
				// A supplied array is adopted by reference, and m_Length keeps the value from
				// MakeData, so with play_sec 0 the length stays 0 and the effect methods return
				// early.
				m_Data = wave_data;
			}
			
			m_Gain = gain;
			m_PlayTime = 0.0f;
			m_ControlKind = 0;
			m_EnableMicrophone = false;
			m_MicrophoneNum = 0;
			m_MicFreqMin = 0;
			m_MicFreqMax = 0;
			m_IsRecording = false;
			m_RecTime = 0.0f;
			// -120 dB is the floor that CheckFFTdB also clamps to.
			m_dBNow = -120.0f;
			m_dBMin = -120.0f;
			m_dBMax = -120.0f;
			m_RecClip = null;
			
			m_PlayClip = null;
			
			// AUTOREQ 録音中かどうか
			m_IsAutoRecording = false;
			
			// AUTOREQ 終了したかどうか
			m_DoneAutoRecording = false;
			
			// AUTOREQ 終了したかどうか
			m_EndRecording = 0;
			
			// AUTOREQ 喋りだしの時間
			m_AutoRecStartTime = 0.0f;
			
			// AUTOREQ 喋り終わりの時間
			m_AutoRecEndTime = 0.0f;
			
			// AUTOREQ 録音時間
			m_AutoRecTime = 0.0f;
			
			// AUTOREQ 録音データ
			m_AutoRecData = null;
			
			// AUTOREQ 録音選抜ポイント
			m_AutoRecPos = 0;
			m_AutoRecPosMax = 0;
			
			// AUTOREQ 録音時間
			m_RecSec = 0;
			
			// AUTOREQ 録音ポイント
			m_RecPosBack = 0;
			m_RecPos = 0;
			m_RecDataIndex = 0;
			
			// AUTOREQ 録音データ配列
			m_RecData = null;
			
			// AUTOREQ チェック用
			m_CheckFFT = null;
			
			// AUTOREQ リプレイ用
			m_AutoRec = null;
			
			// AUTOREQ トロール用
			m_Troll = null;
			// Troll slots are numbered from 1, and slot m_TrollIndex holds the live data's saved
			// copy.
			m_TrollIndex = 1;
			
			// AUTOREQ 録音開始直前の録音データ配列
			m_ReserveAutoRecData = null;
			m_ReserveAutoRecPos = 0;
			
			// AUTOREQ 女性かどうか
			m_IsFeMale = false;
			
			// AUTOREQ 男性・女性の度合い
			m_MaleNum = 0;
			m_FeMaleNum = 0;
			
			// AUTOREQ 音声区間検出
			m_EnableAutoRecStartdB = -48.0f;
			m_EnableAutoRecEnddB = -48.0f;
			// The constructor uses 0.1 s of loud frames to start a capture, but StartRecord
			// replaces it with 0.2 s.
			m_EnableAutoRecStartTime = 0.1f;
			m_EnableAutoRecEndTime = 1.0f;
			
			// AUTOREQ リアクション検出
			m_EnableReactiondB = -120.0f;
			m_EnableReactionStartTime = 0.0f;
			m_IsNoReactionPlay = false;
			m_NoReactionWaveFileName = null;
			m_NoReactionGain = 1.0f;
			m_ReactionTime = 0.0f;
			
			// AUTOREQ 分割数
			m_WordSplitNum = 0;
			m_WordSplitMax = 0;
			
			// AUTOREQ 無音検出
			m_EnableSilencedB = -50.0f;
			m_EnableSilenceStartTime = 0.3f;
			m_IsWordReplace = false;
			m_SilenceTime = 0.0f;
			m_WordSplitTime = null;
			m_WordSoundLessStartTime = null;
			m_WordSoundLessEndTime = null;
			
			// AUTOREQ 録音開始直前の録音時間
			m_ReserveAutoRecTime = 0.5f;
			
			// AUTOREQ 録音時の利得
			m_AutoRecGain = 1.0f;
            m_AutoRecFadeInTime = 1.0f;
            // With the default end time of 1.0 this is 1.5 seconds.
            m_AutoRecFadeOutTime = 1.0f + m_EnableAutoRecEndTime / 2;
            m_AutoRecPlayStartTime = 1.0f;
			
			// AUTOREQ 録音時のトロール制御
			m_TrollStartTime = 0.0f;
		}
		
		
		// データ作成
		public void MakeData(float play_sec, int sampling_rate = 44100, int sampling_bit = 16, int channel = 1)
		{
			// Format fields are overwritten even when no buffer results.
			m_PlaySec = play_sec;
			m_SamplingRate = sampling_rate;	
			m_SamplingBit = sampling_bit;
			m_Channel = channel;
			
			// Zero seconds means no buffer at all rather than an empty array, which is why every
			// effect checks m_Length first.
			if(play_sec == 0.0f)
			{
				m_Length = 0;
				m_Data = null;
			}
			else
			{
				// The seconds times rate product is truncated before multiplying by channels, so
				// the length is a whole number of frames, e.g. 0.5 s, 44100 Hz, 2 channels gives
				// 22050 * 2 = 44100 samples.
				m_Length = (int)(sampling_rate * play_sec) * channel;
				
				m_Data = new float[m_Length];
				Array.Clear(m_Data, 0, m_Length);
			}
		}
	
		// データ作成
		public void MakeData(int length)
		{
			// Length is in samples and the rate and channel fields are left as they are.
			m_Length = length;
			
			if(length == 0)
			{
				m_Data = null;
				m_PlaySec = 0.0f;
			}
			else
			{
				m_Data = new float[m_Length];
				Array.Clear(m_Data, 0, m_Length);
				
				// Duration ignores channels, e.g. 1024 samples at 44100 give about 0.0232 s.
				m_PlaySec = (float)m_Length/(float)m_SamplingRate;
			}
		}
		
		// 破棄
		public void DestroyData()
		{
			// Managed arrays are only dropped; m_Data and m_Length themselves are left as they
			// are.
			if(m_NoReactionWaveFileName != null)
			{
				m_NoReactionWaveFileName = null;
			}
			
			if(m_WordSplitTime != null)
			{
				m_WordSplitTime = null;
			}
			
			if(m_WordSoundLessStartTime != null)
			{
				m_WordSoundLessStartTime = null;
			}
			
			if(m_WordSoundLessEndTime != null)
			{
				m_WordSoundLessEndTime = null;
			}
			
			if(m_AutoRecData != null)
			{
				m_AutoRecData = null;
			}
			
			if(m_RecData != null)
			{
				for(int i = 0; i < m_RecData.Length; i++)
				{
					m_RecData[i] = null;
				}
				
				m_RecData = null;
			}
	
			// AudioClips such as the one from Microphone.Start are Unity objects, so they are
			// destroyed explicitly instead of being left to the garbage collector.
			if(m_RecClip != null)
			{
				UnityEngine.Object.DestroyImmediate(m_RecClip);
				m_RecClip = null;
			}
			
			if(m_PlayClip != null)
			{
				UnityEngine.Object.DestroyImmediate(m_PlayClip);
				m_PlayClip = null;
			}
			
			// Nested WaveData objects are destroyed recursively; every element of these arrays
			// must be non-null.
			if(m_Troll != null)
			{
				for(int i = 0; i < m_Troll.Length; i++)
				{
					m_Troll[i].DestroyData();
					m_Troll[i] = null;
				}
				
				m_Troll = null;
			}
			
			if(m_AutoRec != null)
			{
				for(int i = 0; i < m_AutoRec.Length; i++)
				{
					m_AutoRec[i].DestroyData();
					m_AutoRec[i] = null;
				}
				
				m_AutoRec = null;
			}
			
			// The 1024-sample analysis buffer created by StartRecord is released here as well.
			if(m_CheckFFT != null)
			{
				m_CheckFFT.DestroyData();
				m_CheckFFT = null;
			}
			
			if(m_ReserveAutoRecData != null)
			{
				m_ReserveAutoRecData = null;
			}
		}
	
		// 利得を反映させる
		public void ReflectGain(float gain)
		{
			// A gain of exactly 1 skips the pass; any other value, including 0, scales every
			// sample.
			if(gain == 1.0f)
			{
				return;
			}
			
			// Only the first m_Length entries are scaled, which is the whole buffer after any
			// method here that resizes it.
			for(int i = 0; i < m_Length; i++)
			{
				m_Data[i] *= gain;
			}
		}
		
		// 最初にフェードイン/最後にフェードアウト処理
		// フェードイン
		public void ReflectFadeIn(float fade_time)
		{
			// fade_time is in seconds; 0 does nothing.
			if(fade_time == 0.0f)
			{
				return;
			}
			
			// e.g. 0.1 s at 44100 gives 4410 samples; for a 6000-sample wave this is capped at
			// 3000, half the length.
			int length = (int)(m_SamplingRate * fade_time);
			
			// The cap keeps the fade inside the first half of the buffer, so a fade-in and
			// fade-out never overlap.
			if(length >= m_Length/2)
			{
				length = m_Length/2;
			}
			
			for(int i = 0; i < length; i++)
			{
				// Linear ramp from 0 at the first sample to (length - 1) / length, so the very
				// first sample becomes silent.
				m_Data[i] *= (float)i/(float)length;
			}
		}
		
		// フェードアウト
		public void ReflectFadeOut(float fade_time)
		{
			if(fade_time == 0.0f)
			{
				return;
			}
			
			// Same length rule as the fade-in, counted back from the end.
			int length = (int)(m_SamplingRate  * fade_time);
			
			if(length >= m_Length/2)
			{
				length = m_Length/2;
			}
			
			for(int i = 0; i < length; i++)
			{
				// Sample i from the end is scaled by i / length, so the last sample becomes 0.
				m_Data[m_Length - i - 1] *= (float)i/(float)length;
			}
		}
		
		// 波形読み込み
		public void ReadWave(string wave_name)
		{
			// ファイルの読み込み
			byte[] data = FilePackManager.GetSeparateData(wave_name);
			// A missing file leaves every field of this object unchanged.
			if(data == null) return;
	
			// データの取り出し
			int p = 0;
			// p is the read offset; each GetData call advances it by the size it consumed, so the
			// order below must match the file layout.
			WaveInfo wave_info =new WaveInfo();
	
			// Fields are read in the order of WaveInfo, 44 bytes in all, leaving p at the first
			// sample.
			wave_info.m_RiffChunkID = (byte[])FilePackManager.GetData(typeof(byte), data, ref p, 4);
			wave_info.m_RiffChunkSize =(int)FilePackManager.GetData(typeof(int), data, ref p, 1);
			wave_info.m_RiffFormatType = (byte[])FilePackManager.GetData( typeof(byte), data, ref p, 4);
			wave_info.m_FormatChunkID = (byte[])FilePackManager.GetData( typeof(byte), data, ref p, 4) ;
			wave_info.m_FormatChunkSize = (int)FilePackManager.GetData(typeof(int), data, ref p, 1);
			wave_info.m_FormatID = (short)FilePackManager.GetData( typeof(short), data, ref p, 1);
			wave_info.m_Channel = (short)FilePackManager.GetData( typeof(short), data, ref p, 1);
			wave_info.m_SamplingRate = (int)FilePackManager.GetData(typeof(int), data, ref p, 1);
			wave_info.m_DataRate =(int)FilePackManager.GetData( typeof(int), data, ref p, 1);
			wave_info.m_BlockSize = (short)FilePackManager.GetData(typeof(short), data, ref p, 1);
			wave_info.m_SamplingBit = (short)FilePackManager.GetData(typeof(short), data, ref p, 1);
			wave_info.m_DataChunkID = (byte[])FilePackManager.GetData(typeof(byte), data, ref p, 4);
			wave_info.m_DataChunkSize = (int)FilePackManager.GetData(typeof(int), data, ref p, 1);
	
			//wave_infoからデータを参照し波形を決める。
			m_Channel = wave_info.m_Channel;
			// The file's format replaces this object's format before the samples are read.
			m_SamplingRate = wave_info.m_SamplingRate;
			m_SamplingBit = wave_info.m_SamplingBit;
			
			// 8-bit data has one byte per sample, so the data chunk size is the sample count; bit
			// depths other than 8 and 16 leave m_Data and m_Length as they were.
			if(m_SamplingBit == 8)
			{
				m_Length = wave_info.m_DataChunkSize;
				
				m_Data = new float[m_Length];
				FilePackManager.GetWaveData(typeof(byte), data, ref m_Data, m_Length);
			}
			else if(m_SamplingBit == 16)
			{
				// 16-bit data has two bytes per sample, e.g. an 88200-byte data chunk gives 44100
				// samples.
				m_Length = wave_info.m_DataChunkSize/2;
				
				m_Data = new float[m_Length];
				FilePackManager.GetWaveData(typeof(short), data, ref m_Data, m_Length);
			}
			
			// m_Length counts all interleaved samples and is divided by the rate only, e.g. 88200
			// stereo samples at 44100 give 2.0.
			m_PlaySec = (float)m_Length/(float)m_SamplingRate;
		}	
		
		// 波形書き込み
		//　指定のファイルに指定の波形を書き込みます
		//引数 waveform_info 波形情報
		//引数 name ファイル名
		public void WriteWave(string wave_name, bool add_time_stamp = true)
		{
			// The file name is relative to the Voice folder under the persistent data path;
			// add_time_stamp is passed on to FileManager.Write.
			WaveInfo wave_info = new WaveInfo();
			int buffer_length = 0;
			int tmp = 0;
			
			// ヘッダサイズ計算
				if(m_SamplingBit == 8)
			{
				// Bytes per sample; 0 for any depth other than 8 or 16, which leaves only the
				// header size.
				tmp = 1;
			} 
			else if(m_SamplingBit == 16)
			{
				tmp = 2;
			} 
	
			// Buffer size is the 44-byte header plus the samples, e.g. 44100 16-bit samples give
			// 44 + 88200 = 88244 bytes.
			buffer_length += wave_info.GetSize();
			buffer_length += m_Length*tmp;
			
			//　配列を確保するメモリーサイズを取得する
			int index;
			index = 0;
			byte[] buffer = new byte[buffer_length];
			// Each SetData writes one value at index and advances index, so the header fields must
			// be written in exactly this order.
			FilePackManager.SetData(typeof(byte), 'R', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'I', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'F', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'F', ref buffer, ref index);
			// The RIFF size excludes its own ID and size field: 36 remaining header bytes plus the
			// data, e.g. 36 + 88200 = 88236.
			wave_info.m_RiffChunkSize = 36+m_Length*tmp;
			FilePackManager.SetData(typeof(int), wave_info.m_RiffChunkSize, ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'W', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'A', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'V', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'E', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'f', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'm', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 't', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), ' ', ref buffer, ref index);
			// 16 is the size of a plain PCM fmt chunk, and format id 1 marks integer PCM.
			wave_info.m_FormatChunkSize = 16;
			FilePackManager.SetData(typeof(int), wave_info.m_FormatChunkSize, ref buffer , ref index);
			wave_info.m_FormatID = 1;
			FilePackManager.SetData(typeof(short), wave_info.m_FormatID, ref buffer , ref index);
			wave_info.m_Channel = (short)m_Channel;
			FilePackManager.SetData(typeof(short), wave_info.m_Channel, ref buffer, ref index);
			wave_info.m_SamplingRate = m_SamplingRate;
			FilePackManager.SetData(typeof(int), wave_info.m_SamplingRate, ref buffer, ref index);
			// Bytes per second, e.g. 44100 * 16 / 8 * 1 = 88200.
			wave_info.m_DataRate = m_SamplingRate*m_SamplingBit/8*m_Channel;
			FilePackManager.SetData(typeof(int), wave_info.m_DataRate, ref buffer, ref index);
			// Bytes per frame, e.g. 16 / 8 * 1 = 2.
			wave_info.m_BlockSize = (short)(m_SamplingBit/8*m_Channel);
			FilePackManager.SetData(typeof(short), wave_info.m_BlockSize, ref buffer, ref index);
			wave_info.m_SamplingBit = (short)m_SamplingBit;
			FilePackManager.SetData(typeof(short), wave_info.m_SamplingBit, ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'd', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'a', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 't', ref buffer, ref index);
			FilePackManager.SetData(typeof(byte), 'a', ref buffer, ref index);
			// Data chunk size in bytes, matching the sample loop below.
			wave_info.m_DataChunkSize = m_Length*tmp;
			FilePackManager.SetData(typeof(int), wave_info.m_DataChunkSize, ref buffer, ref index);
			
			if(m_SamplingBit == 8)
			{
				for(int i = 0; i < m_Length;i++)
				{
					// Maps -1..1 to 0..256 and clamps to 255, so 0.0 becomes 128 after rounding
					// and 1.0 becomes 255.
					float sample = (m_Data[i] + 1)/2 * 256;		
					if(sample > 255)
					{
						sample = 255;
					}
					else if(sample < 0)
					{
						sample = 0;
					}
					// Adding 0.5 before the cast rounds to the nearest value instead of
					// truncating.
					byte sample4 = (byte)(sample+0.5f);
					FilePackManager.SetData(typeof(byte), sample4, ref buffer, ref index);
				}
				
				if((m_Length % 2) == 1)
				{
					byte sample2 = 0;
					FilePackManager.SetData(typeof(byte), sample2, ref buffer, ref index);
				}
			}
			else if(m_SamplingBit == 16)
			{
				for(int i = 0; i < m_Length;i++)
				{
					// Maps -1..1 to 0..65536, clamps to 65535, then shifts to signed, e.g. 0.0
					// gives 0, 1.0 gives 32767 and -1.0 gives -32768.
					float sample = (m_Data[i] + 1)/2 * 65536;
					if(sample > 65535)
					{
						sample = 65535;
					}
					else if(sample < 0)
					{
						sample = 0;
					}
					short sample2 = (short)((int)(sample + 0.5f) - 32768);
					FilePackManager.SetData(typeof(short), sample2, ref buffer, ref index);
				}
			}
			
			// The whole buffer, header and samples, is handed to FileManager.Write in one call.
			FileManager.Write(FileManager.eAppPath.persistentData, FileManager.eFolderW.Voice, wave_name, buffer, add_time_stamp);
		}
		
				
		//　ハニング窓計算
		//　引数：wave ハニング窓を計算する波形
		//　引数：size 波形のサイズ
		private void HanningWindow(ref float[] window, int size)
		{
			// window must already have size entries; even sizes use n / size and odd sizes use (n
			// + 0.5) / size, e.g. size 4 gives 0, 0.5, 1, 0.5.
			if(size % 2 == 0)
			{
				for(int n = 0; n < size; n++)
				{
					window[n] = 0.5f - 0.5f * Mathf.Cos(2 * Mathf.PI * n/size);
				}
			}
			else
			{
				for(int n = 0; n < size; n++)
				{
					window[n] = 0.5f - 0.5f * Mathf.Cos(2 * Mathf.PI * (n + 0.5f)/size);
				}
			}
		}
	
	
		//　高速フーリエ変換
		private void fft(ref float[] x_real, ref float[] x_imag, int size)
		{
			//　波形の要素数の分数を算出
			int m = MathManager.Log2(size);
	
			//　フーリエ変換を行っている処理と同じ個数だけループ
			for(int k = 1; k <= m;k++)
			{
	
				//　演算回数だけループする
				for(int l = 0; l < MathManager.Pow2(k-1);l++)
				{
					//　次演算の要素となる要素の列を算出する
					for(int j = 0; j < MathManager.Pow2(m-k);j++)
					{
						// size must be a power of two, because m = MathManager.Log2(size) stages
						// are run. In stage k, index1 and index2 are a butterfly pair half a block
						// apart and index3 is the twiddle exponent, e.g. for size 8 and k = 1 the
						// pairs are (j, j+4) with exponent j.
						int index1 = MathManager.Pow2(m-k+1)*l+j;
						int index2 = MathManager.Pow2(m-k) + index1;
						int index3 = MathManager.Pow2(k-1) * j;
	
						//　演算対象の数値を求める
						float tmp1_r = x_real[index1];
						float tmp1_i = x_imag[index1];
						float tmp2_r = x_real[index2];
						float tmp2_i = x_imag[index2];
						// Twiddle factor exp(-j*2*pi*index3/size) for the forward transform; ifft
						// uses the positive sine.
						float cos = Mathf.Cos(2.0f * Mathf.PI * index3/size);
						float sin = -Mathf.Sin(2.0f * Mathf.PI * index3/size);
	
						//　波形の最後だったら終了
						if(k < m)
						{
							// The sum stays in the upper slot and the difference times the twiddle
							// goes to the lower slot, in place.
							x_real[index1] = tmp1_r + tmp2_r;
							x_imag[index1] = tmp1_i + tmp2_i;
							x_real[index2] = ((tmp1_r - tmp2_r) * cos) - ((tmp1_i - tmp2_i) * sin);
							x_imag[index2] = ((tmp1_i - tmp2_i) * cos) + ((tmp1_r - tmp2_r) * sin);
						}
						else
						{
							// In the last stage only j = 0 runs, so index3 is 0 and the twiddle is
							// 1; this branch just leaves out that multiply.
							x_real[index1] = tmp1_r + tmp2_r;
							x_imag[index1] = tmp1_i + tmp2_i;
							x_real[index2] = (tmp1_r - tmp2_r);
							x_imag[index2] = (tmp1_i - tmp2_i);
						}
					}
				}
			}
			
			//　ビット反転
			int[] nn = new int[size];
			// Builds the bit-reversal table by doubling, e.g. size 8 gives 0, 4, 2, 6, 1, 5, 3, 7.
			for(int k=1;k<=m;k++) 
			{
				for(int i=0;i<MathManager.Pow2(k-1);i++) 
				{
					nn[MathManager.Pow2(k-1)+i]=nn[i]+MathManager.Pow2(m-k);
				}
			}
			for(int i=0;i<size;i++) 
			{
				// Swapping only when nn[i] > i exchanges each pair once; swapping on both visits
				// would undo it.
				if(nn[i]>i) 
				{
					float tmp_r;
					float tmp_i;
					tmp_r=x_real[nn[i]];
					tmp_i=x_imag[nn[i]];
					x_real[nn[i]]=x_real[i];
					x_imag[nn[i]]=x_imag[i];
					x_real[i]=tmp_r;
					x_imag[i]=tmp_i;
				}
			}
		}
		
		
		//　高速逆フーリエ変換
		private void ifft(ref float[] x_real, ref float[] x_imag, int size)
		{
	
			//　波形の要素数の分数を算出
			int m = MathManager.Log2(size);
	
			//　フーリエ変換を行っている処理と同じ個数だけループ
			for(int k = 1; k <= m;k++)
			{
	
				//　演算回数だけループする
				for(int l = 0; l < MathManager.Pow2(k-1);l++)
				{
					//　次演算の要素となる要素の列を算出する
					for(int j = 0; j < MathManager.Pow2(m-k);j++)
					{
						// Same butterfly order as fft; only the twiddle sign and the final scaling
						// differ.
						int index1 = MathManager.Pow2(m-k+1)*l+j;
						int index2 = MathManager.Pow2(m-k) + index1;
						int index3 = MathManager.Pow2(k-1) * j;
	
						//　演算対象の数値を求める
						float tmp1_r = x_real[index1];
						float tmp1_i = x_imag[index1];
						float tmp2_r = x_real[index2];
						float tmp2_i = x_imag[index2];
						float cos = Mathf.Cos(2.0f * Mathf.PI * index3/size);
						// Positive sine gives the conjugate twiddle exp(+j*2*pi*index3/size) used
						// for the inverse.
						float sin = Mathf.Sin(2.0f * Mathf.PI * index3/size);
	
						//　波形の最後だったら終了
						if(k < m)
						{
							x_real[index1] = tmp1_r + tmp2_r;
							x_imag[index1] = tmp1_i + tmp2_i;
							x_real[index2] = ((tmp1_r - tmp2_r) * cos) - ((tmp1_i - tmp2_i) * sin);
							x_imag[index2] = ((tmp1_i - tmp2_i) * cos) + ((tmp1_r - tmp2_r) * sin);
						}
						else
						{
							x_real[index1] = tmp1_r + tmp2_r;
							x_imag[index1] = tmp1_i + tmp2_i;
							x_real[index2] = (tmp1_r - tmp2_r);
							x_imag[index2] = (tmp1_i - tmp2_i);
						}
					}
				}
			}	
				
			//　ビット反転
			int[] nn = new int[size];
			// Same bit-reversal table as in fft, built by doubling.
			for(int k=1;k<=m;k++) 
			{
				for(int i=0;i<MathManager.Pow2(k-1);i++) 
				{
					nn[MathManager.Pow2(k-1)+i]=nn[i]+MathManager.Pow2(m-k);
				}
			}
			
			for(int i = 0; i<size; i++) 
			{
				if(nn[i]>i) 
				{
					float tmp_r;
					float tmp_i;
					tmp_r=x_real[nn[i]];
					tmp_i=x_imag[nn[i]];
					x_real[nn[i]]=x_real[i];
					x_imag[nn[i]]=x_imag[i];
					x_real[i]=tmp_r;
					x_imag[i]=tmp_i;
				}
			}
			
			// Dividing by size makes ifft(fft(x)) return x.
			for(int i = 0; i < size; i++)
			{
				x_real[i] /= size;
				x_imag[i] /= size;
			}
		}
		
		//　FIRローパスフィルタ
		//　f：両側エッジ周波数（カットオフ周波数）
		//　dn：遅延器数
		//　b：遅延器
		//　window：窓
		private void fir_lpf(float edge_frequency, int delay_device_num, ref float[] b, ref float[] h_window)
		{
			// edge_frequency is a fraction of the sampling rate, and b and h_window must hold
			// delay_device_num + 1 entries. The taps are centred at index delay_device_num / 2, so
			// delay_device_num should be even for the window to line up.
			int index = delay_device_num / 2;
			
			//　インパルス応答算出
			for(int n = -delay_device_num / 2; n <= delay_device_num / 2; n++)
			{
				// Tap n of the ideal low-pass response 2f * sinc(2*pi*f*n), placed symmetrically
				// around the centre.
				b[index + n] = 2.0f * edge_frequency * MathManager.Sinc(2.0f * Mathf.PI * edge_frequency * n);
			}
			
			//　窓掛け
			for(int n = 0; n < delay_device_num + 1; n++)
			{
				// Windowing the truncated response keeps the stopband leakage of the cut-off sinc
				// small.
				b[n] *= h_window[n];
			}
		}
		
		//　FIRハイパスフィルタ
		//　f：両側エッジ周波数（カットオフ周波数）
		//　dn：遅延器数
		//　b：遅延器
		//　window：窓
		private void fir_hpf(float edge_frequency, int delay_device_num, ref float[] b, ref float[] h_window)
		{
			// Same layout as fir_lpf: delay_device_num + 1 taps centred at delay_device_num / 2.
			int index = delay_device_num / 2;
			
			//　インパルス応答算出
			for(int n = -delay_device_num / 2; n <= delay_device_num / 2; n++)
			{
				// An all-pass impulse minus the low-pass response, giving the matching high-pass.
				b[index + n] = MathManager.Sinc(Mathf.PI * n) - 2.0f * edge_frequency * MathManager.Sinc(2.0f * Mathf.PI * edge_frequency * n);
			}
			
			//　窓掛け
			for(int n = 0; n < delay_device_num + 1; n++)
			{
				b[n] *= h_window[n];
			}
		}
		
		//　IIRローパスフィルタ
		//　cutoff_frequency：カットオフ周波数
		//　quality_factor：品質係数				
		//　a：遅延器
		//　b：遅延器
		private void iir_lpf(float cutoff_frequency, float quality_factor, ref float[] a, ref float[] b)
		{
			// 正規化
			cutoff_frequency = Mathf.Tan(Mathf.PI * cutoff_frequency) / (2.0f * Mathf.PI);
			
			// 係数算出
			a[0] = 1.0f + (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency));
			// The cutoff arrives as a fraction of the rate and is prewarped to tan(pi*f)/(2*pi)
			// for the bilinear transform. a[0] first holds the raw normaliser that every other
			// coefficient is divided by, e.g. 1600/44100 with Q 0.7071 gives a[0] of about 1.175.
			a[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f) / a[0];
			a[2] = (1.0f - (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			// Numerator 1, 2, 1 times w^2 over a[0], about 0.0112, 0.0223, 0.0112 in that example;
			// together with a[1] of about -1.680 and a[2] of about 0.724 the gain at DC works out
			// to 1.
			b[0] = ((2.0f * Mathf.PI) * (2.0f * Mathf.PI) * (cutoff_frequency * cutoff_frequency)) / a[0];
			b[1] = (2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI) * (cutoff_frequency * cutoff_frequency)) / a[0];
	        b[2] = ((2.0f * Mathf.PI) * (2.0f * Mathf.PI) * (cutoff_frequency * cutoff_frequency)) / a[0];
			// a[0] is overwritten only after every other coefficient has been divided by its raw
			// value, and the filter loops never read a[0].
			a[0] = 1.0f;
		}
		
		//　IIRハイパスフィルタ
		//　cutoff_frequency：カットオフ周波数
		//　quality_factor：品質係数				
		//　a：遅延器
		//　b：遅延器
		private void iir_hpf(float cutoff_frequency, float quality_factor, ref float[] a, ref float[] b)
		{
			// 正規化
			cutoff_frequency = Mathf.Tan(Mathf.PI * cutoff_frequency) / (2.0f * Mathf.PI);		
			
			// 係数算出
			a[0] = 1.0f + (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency));
			// Same denominator as the low-pass; only the numerator changes.
			a[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f) / a[0];
			a[2] = (1.0f - (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			// Numerator 1, -2, 1 over a[0] puts a double zero at DC, so constant input is removed.
			b[0] = 1.0f / a[0];
			b[1] = -2.0f / a[0];
			b[2] = 1.0f / a[0];
			a[0] = 1.0f;
		}
		
		//　IIRバンドパスフィルタ
		//　cutoff_frequency1：カットオフ周波数１
		//　cutoff_frequency2：カットオフ周波数２
		//　a：遅延器
		//　b：遅延器
		private void iir_bpf(float cutoff_frequency1, float cutoff_frequency2, ref float[] a, ref float[] b)
		{
			// 正規化
			cutoff_frequency1 = Mathf.Tan(Mathf.PI * cutoff_frequency1) / (2.0f * Mathf.PI);
			// Both edges are prewarped, and their difference acts as the bandwidth term that takes
			// the place of 2*pi*f/Q.
			cutoff_frequency2 = Mathf.Tan(Mathf.PI * cutoff_frequency2) / (2.0f * Mathf.PI);
					
			// 係数算出
			a[0] = 1.0f + (2.0f * Mathf.PI) * (cutoff_frequency2 - cutoff_frequency1) + ((2 * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency1 * cutoff_frequency2);
			// The denominator uses the product of the edges as the squared centre and their
			// difference as the bandwidth.
			a[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency1 * cutoff_frequency2) - 2.0f) / a[0];
			a[2] = (1.0f - (2.0f * Mathf.PI) * (cutoff_frequency2 - cutoff_frequency1) + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency1 * cutoff_frequency2)) / a[0];
			// Numerator bandwidth, 0, -bandwidth puts zeros at DC and at Nyquist, so only the band
			// between the edges passes.
			b[0] = ((2.0f * Mathf.PI) * (cutoff_frequency2 - cutoff_frequency1)) / a[0];
			b[1] = 0.0f;
			b[2] = -((2.0f * Mathf.PI) * (cutoff_frequency2 - cutoff_frequency1)) / a[0];
			a[0] = 1.0f;
		}
		
		//　IIRバンドエリミネイションフィルタ
		//　cutoff_frequency1：カットオフ周波数１
		//　cutoff_frequency2：カットオフ周波数２
		//　a：遅延器
		//　b：遅延器
		private void iir_bef(float cutoff_frequency1, float cutoff_frequency2, ref float[] a, ref float[] b)
		{
			// 正規化
			cutoff_frequency1 = Mathf.Tan(Mathf.PI * cutoff_frequency1) / (2.0f * Mathf.PI);
			cutoff_frequency2 = Mathf.Tan(Mathf.PI * cutoff_frequency2) / (2.0f * Mathf.PI);
			
			// 係数算出
			a[0] = 1.0f + (2.0f * Mathf.PI) * (cutoff_frequency2 - cutoff_frequency1) + ((2 * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency1 * cutoff_frequency2);
			// Same denominator as the band-pass.
			a[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency1 * cutoff_frequency2) - 2.0f) / a[0];
			a[2] = (1.0f - (2.0f * Mathf.PI) * (cutoff_frequency2 - cutoff_frequency1) + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency1 * cutoff_frequency2)) / a[0];
			// Numerator 1 + w1*w2, 2*w1*w2 - 2, 1 + w1*w2 over a[0] puts its zero at the band
			// centre while passing DC and Nyquist.
			b[0] = (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency1 * cutoff_frequency2) + 1.0f) / a[0];
			b[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency1 * cutoff_frequency2) - 2.0f) / a[0];
			b[2] = (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency1 * cutoff_frequency2) + 1.0f) / a[0];
			a[0] = 1.0f;
		}
	
	
		//　IIRレゾネータ
		//　cutoff_frequency：カットオフ周波数
		//　quality_factor：品質係数
		//　a：遅延器
		//　b：遅延器
		private void iir_resonator(float cutoff_frequency, float quality_factor, ref float[] a, ref float[] b)
		{
			// 正規化
			cutoff_frequency = Mathf.Tan(Mathf.PI * cutoff_frequency) / (2.0f * Mathf.PI);	
				
			// 係数算出
			a[0] = 1.0f + (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency));
			// Same denominator as the low-pass.
			a[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f) / a[0];
			a[2] = (1.0f - (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			// Numerator (2*pi*f/Q), 0, -(2*pi*f/Q) over a[0] peaks at the cutoff, with zeros at DC
			// and Nyquist.
			b[0] = (2.0f * Mathf.PI * cutoff_frequency) / quality_factor / a[0];
			b[1] = 0.0f;
			b[2] = -(2.0f * Mathf.PI * cutoff_frequency) / quality_factor / a[0];
			a[0] = 1.0f;
		}
	
		
		//　IIRノッチフィルタ
		//　cutoff_frequency：カットオフ周波数
		//　quality_factor：品質係数
		//　a：遅延器
		//　b：遅延器
		private void iir_notch(float cutoff_frequency, float quality_factor, ref float[] a, ref float[] b)
		{
			// 正規化
			cutoff_frequency = Mathf.Tan(Mathf.PI * cutoff_frequency) / (2.0f * Mathf.PI);	
		
			// 係数算出
			a[0] = 1.0f + (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency));
			// Same denominator as the low-pass.
			a[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f) / a[0];
			a[2] = (1.0f - (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			// The numerator shares the denominator's w^2 terms without the Q term, so it is zero
			// exactly at the cutoff and passes everything else.
			b[0] = (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) + 1.0f) / a[0];
			b[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f) / a[0];
			b[2] = (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) + 1.0f) / a[0];
			a[0] = 1.0f;
		}
		
		//　IIRシェルビングフィルタ
		//　cutoff_frequency：カットオフ周波数
		//　quality_factor：品質係数
		//　exaggeration_factor：増強係数
		//　a：遅延器
		//　b：遅延器
		private void iir_low_shelving(float cutoff_frequency, float quality_factor, float exaggeration_factor, ref float[] a, ref float[] b)
		{
			// 正規化
			cutoff_frequency = Mathf.Tan(Mathf.PI * cutoff_frequency) / (2.0f * Mathf.PI);	
	
			// 係数算出
			a[0] = 1.0f + (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency));
			// Same denominator as the low-pass.
			a[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f) / a[0];
			a[2] = (1.0f - (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			// With exaggeration g, the numerator sum at DC is 4w^2(1+g) against 4w^2 below, so low
			// frequencies get gain 1 + g while Nyquist keeps gain 1, e.g. g = 1 doubles the lows.
			b[0] = (1.0f + Mathf.Sqrt(1.0f + exaggeration_factor)  * 2.0f * Mathf.PI * cutoff_frequency / quality_factor  + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) * (1.0f + exaggeration_factor)) / a[0];
			b[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) * (1.0f + exaggeration_factor) - 2.0f) / a[0];
			b[2] = (1.0f - Mathf.Sqrt(1.0f + exaggeration_factor) * 2.0f * Mathf.PI * cutoff_frequency / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) * (1.0f + exaggeration_factor)) / a[0];
			
			a[0] = 1.0f;
		}
		
		//　IIRハイシェルビングフィルタ
		//　cutoff_frequency：カットオフ周波数
		//　quality_factor：品質係数
		//　exaggeration_factor：増強係数
		//　a：遅延器
		//　b：遅延器
		private void iir_high_shelving(float cutoff_frequency, float quality_factor, float exaggeration_factor, ref float[] a, ref float[] b)
		{
			// 正規化
			cutoff_frequency = Mathf.Tan(Mathf.PI * cutoff_frequency) / (2.0f * Mathf.PI);	
		
			// 係数算出
			a[0] = 1.0f + (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency));
			// Same denominator as the low-pass.
			a[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f) / a[0];
			a[2] = (1.0f - (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			// Mirror of the low shelf: DC keeps gain 1 and Nyquist gets 1 + g.
			b[0] = (1.0f + exaggeration_factor + Mathf.Sqrt(1.0f + exaggeration_factor) * 2.0f * Mathf.PI * cutoff_frequency / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			b[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f * (1.0f + exaggeration_factor)) / a[0];
			b[2] = (1.0f + exaggeration_factor - Mathf.Sqrt(1.0f + exaggeration_factor) * 2.0f * Mathf.PI * cutoff_frequency / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			a[0] = 1.0f;
		}
	
	
		//　IIRピーキングフィルタ
		//　cutoff_frequency：カットオフ周波数
		//　quality_factor：品質係数
		//　exaggeration_factor：増強係数
		//　a：遅延器
		//　b：遅延器
		private void iir_peaking(float cutoff_frequency, float quality_factor, float exaggeration_factor, ref float[] a, ref float[] b)
		{
			// 正規化
			cutoff_frequency = Mathf.Tan(Mathf.PI * cutoff_frequency) / (2.0f * Mathf.PI);	
		
			// 係数算出
			a[0] = 1.0f + (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + (((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency));
			// Same denominator as the low-pass.
			a[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f) / a[0];
			a[2] = (1.0f - (2.0f * Mathf.PI * cutoff_frequency) / quality_factor + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			// Only the Q term is scaled by 1 + g, so DC and Nyquist keep gain 1 and the band
			// around the cutoff is scaled by 1 + g.
			b[0] = (1.0f + 2.0f * Mathf.PI * cutoff_frequency / quality_factor * (1.0f + exaggeration_factor) + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			b[1] = ((2.0f * (2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency) - 2.0f) / a[0];
			b[2] = (1.0f - 2.0f * Mathf.PI * cutoff_frequency / quality_factor * (1.0f + exaggeration_factor) + ((2.0f * Mathf.PI) * (2.0f * Mathf.PI)) * (cutoff_frequency * cutoff_frequency)) / a[0];
			a[0] = 1.0f;
		}
	
		private void iir_filtering(ref float[] x, ref float[] y, int data_length, ref float[] a, ref float[] b, int delay_device_a_num, int delay_device_b_num)
		{
			// Direct-form I: y[n] = sum of b[i]*x[n-i] minus sum of a[i]*y[n-i]. y must start
			// zeroed because it is accumulated, and samples before index 0 are taken as 0.
			for(int n = 0; n < data_length; n++)
			{
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						// Feed-forward part over the current and previous inputs.
						y[n] += b[i] * x[n - i];
					}
				}
				
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						// Feedback part reads outputs already finished on earlier iterations; a[0]
						// is skipped because it is 1.
						y[n] += -a[i] * y[n - i];
					}
				}
			}
		}
		
		// フィルタ処理	
		public void IIR_LPF(float cutoff_frequency, float quality_factor)
		{
			// Each IIR_ method returns on an empty wave, normalises the cutoff by m_SamplingRate,
			// computes second-order coefficients and filters the whole buffer.
			if(m_Length == 0)
			{
				return;
			}
			
			// Two delays on each side make this a second-order section with three coefficients
			// each.
			int delay_device_a_num = 2;
			int delay_device_b_num = 2;

			float[] a_coefficient = new float[3];
			Array.Clear(a_coefficient, 0, 3);
			
			float[] b_coefficient = new float[3];
			Array.Clear(b_coefficient, 0, 3);
			
			// Output goes to a new zeroed array because the feedback terms read earlier outputs
			// while the input stays intact.
			float[] y = new float[m_Length];
			Array.Clear(y, 0, m_Length);
			
			// 係数算出
			iir_lpf(cutoff_frequency/(float)m_SamplingRate, quality_factor, ref a_coefficient, ref b_coefficient);
			
			// フィルタ処理
			for(int n = 0; n < m_Length; n++)
			{
				// Same recurrence as iir_filtering, with inputs before index 0 taken as 0.
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += b_coefficient[i] * m_Data[n - i];
					}
				}
				
				// Feedback from the last two outputs; a_coefficient[0] is 1 after normalisation
				// and is not used.
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += -a_coefficient[i] * y[n - i];
					}
				}
			}
			
			// The filtered array replaces m_Data; length, rate and channels are unchanged, and
			// interleaved stereo is filtered as one sequence.
			m_Data = y;
		}
		
		// フィルタ処理	
		public void IIR_HPF(float cutoff_frequency, float quality_factor)
		{
			// Same structure as IIR_LPF with high-pass coefficients; CheckRecord uses 500 Hz with
			// Q 1/sqrt(2) after a 1600 Hz low-pass to keep roughly the voice band.
			if(m_Length == 0)
			{
				return;
			}
			
			int delay_device_a_num = 2;
			int delay_device_b_num = 2;

			float[] a_coefficient = new float[3];
			Array.Clear(a_coefficient, 0, 3);
			
			float[] b_coefficient = new float[3];
			Array.Clear(b_coefficient, 0, 3);
			
			float[] y = new float[m_Length];
			Array.Clear(y, 0, m_Length);
			
			// 係数算出
			iir_hpf(cutoff_frequency/(float)m_SamplingRate, quality_factor, ref a_coefficient, ref b_coefficient);
			
			// フィルタ処理
			for(int n = 0; n < m_Length; n++)
			{
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += b_coefficient[i] * m_Data[n - i];
					}
				}
				
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += -a_coefficient[i] * y[n - i];
					}
				}
			}
			
			m_Data = y;
		}
		
		// フィルタ処理	
		public void IIR_BPF(float cutoff_frequency1, float cutoff_frequency2)
		{
			// Both edges are in Hz and are divided by m_SamplingRate before the coefficients are
			// built; cutoff_frequency1 should be the lower edge.
			if(m_Length == 0)
			{
				return;
			}
			
			int delay_device_a_num = 2;
			int delay_device_b_num = 2;

			float[] a_coefficient = new float[3];
			Array.Clear(a_coefficient, 0, 3);
			
			float[] b_coefficient = new float[3];
			Array.Clear(b_coefficient, 0, 3);
			
			float[] y = new float[m_Length];
			Array.Clear(y, 0, m_Length);
			
			// 係数算出
			iir_bpf(cutoff_frequency1/(float)m_SamplingRate, cutoff_frequency2/(float)m_SamplingRate, ref a_coefficient, ref b_coefficient);
			
			// フィルタ処理
			for(int n = 0; n < m_Length; n++)
			{
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += b_coefficient[i] * m_Data[n - i];
					}
				}
				
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += -a_coefficient[i] * y[n - i];
					}
				}
			}
			
			m_Data = y;
		}
		
		// フィルタ処理	
		public void IIR_BEF(float cutoff_frequency1, float cutoff_frequency2)
		{
			// Band-stop version of IIR_BPF, with the same normalisation of both edges.
			if(m_Length == 0)
			{
				return;
			}
			
			int delay_device_a_num = 2;
			int delay_device_b_num = 2;

			float[] a_coefficient = new float[3];
			Array.Clear(a_coefficient, 0, 3);
			
			float[] b_coefficient = new float[3];
			Array.Clear(b_coefficient, 0, 3);
			
			float[] y = new float[m_Length];
			Array.Clear(y, 0, m_Length);
			
			// 係数算出
			iir_bef(cutoff_frequency1/(float)m_SamplingRate, cutoff_frequency2/(float)m_SamplingRate, ref a_coefficient, ref b_coefficient);
			
			// フィルタ処理
			for(int n = 0; n < m_Length; n++)
			{
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += b_coefficient[i] * m_Data[n - i];
					}
				}
				
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += -a_coefficient[i] * y[n - i];
					}
				}
			}
			
			m_Data = y;
		}
		
		// フィルタ処理	
		public void IIR_RESONATOR(float cutoff_frequency, float quality_factor)
		{
			// Resonator coefficients: the output peaks near the cutoff and the narrowness grows
			// with quality_factor.
			if(m_Length == 0)
			{
				return;
			}
			
			int delay_device_a_num = 2;
			int delay_device_b_num = 2;

			float[] a_coefficient = new float[3];
			Array.Clear(a_coefficient, 0, 3);
			
			float[] b_coefficient = new float[3];
			Array.Clear(b_coefficient, 0, 3);
			
			float[] y = new float[m_Length];
			Array.Clear(y, 0, m_Length);
			
			// 係数算出
			iir_resonator(cutoff_frequency/(float)m_SamplingRate, quality_factor, ref a_coefficient, ref b_coefficient);
			
			// フィルタ処理
			for(int n = 0; n < m_Length; n++)
			{
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += b_coefficient[i] * m_Data[n - i];
					}
				}
				
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += -a_coefficient[i] * y[n - i];
					}
				}
			}
			
			m_Data = y;
		}
		
		// フィルタ処理	
		public void IIR_NOTCH(float cutoff_frequency, float quality_factor)
		{
			// Notch coefficients: removes a narrow band at the cutoff.
			if(m_Length == 0)
			{
				return;
			}
			
			int delay_device_a_num = 2;
			int delay_device_b_num = 2;

			float[] a_coefficient = new float[3];
			Array.Clear(a_coefficient, 0, 3);
			
			float[] b_coefficient = new float[3];
			Array.Clear(b_coefficient, 0, 3);
			
			float[] y = new float[m_Length];
			Array.Clear(y, 0, m_Length);
			
			// 係数算出
			iir_notch(cutoff_frequency/(float)m_SamplingRate, quality_factor, ref a_coefficient, ref b_coefficient);
			
			// フィルタ処理
			for(int n = 0; n < m_Length; n++)
			{
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += b_coefficient[i] * m_Data[n - i];
					}
				}
				
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += -a_coefficient[i] * y[n - i];
					}
				}
			}
			
			m_Data = y;
		}
		
		// フィルタ処理	
		public void IIR_LOW_SHELVING(float cutoff_frequency, float quality_factor, float exaggeration_factor)
		{
			// exaggeration_factor g scales low frequencies by 1 + g and leaves high ones at 1.
			if(m_Length == 0)
			{
				return;
			}
			
			int delay_device_a_num = 2;
			int delay_device_b_num = 2;

			float[] a_coefficient = new float[3];
			Array.Clear(a_coefficient, 0, 3);
			
			float[] b_coefficient = new float[3];
			Array.Clear(b_coefficient, 0, 3);
			
			float[] y = new float[m_Length];
			Array.Clear(y, 0, m_Length);
			
			// 係数算出
			iir_low_shelving(cutoff_frequency/(float)m_SamplingRate, quality_factor, exaggeration_factor, ref a_coefficient, ref b_coefficient);
			
			// フィルタ処理
			for(int n = 0; n < m_Length; n++)
			{
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += b_coefficient[i] * m_Data[n - i];
					}
				}
				
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += -a_coefficient[i] * y[n - i];
					}
				}
			}
			
			m_Data = y;
		}
		
		// フィルタ処理	
		public void IIR_HIGH_SHELVING(float cutoff_frequency, float quality_factor, float exaggeration_factor)
		{
			// exaggeration_factor g scales high frequencies by 1 + g and leaves low ones at 1.
			if(m_Length == 0)
			{
				return;
			}
			
			int delay_device_a_num = 2;
			int delay_device_b_num = 2;

			float[] a_coefficient = new float[3];
			Array.Clear(a_coefficient, 0, 3);
			
			float[] b_coefficient = new float[3];
			Array.Clear(b_coefficient, 0, 3);
			
			float[] y = new float[m_Length];
			Array.Clear(y, 0, m_Length);
			
			// 係数算出
			iir_high_shelving(cutoff_frequency/(float)m_SamplingRate, quality_factor, exaggeration_factor, ref a_coefficient, ref b_coefficient);
			
			// フィルタ処理
			for(int n = 0; n < m_Length; n++)
			{
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += b_coefficient[i] * m_Data[n - i];
					}
				}
				
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += -a_coefficient[i] * y[n - i];
					}
				}
			}
			
			m_Data = y;
		}
		
		// フィルタ処理	
		public void IIR_PEAKING(float cutoff_frequency, float quality_factor, float exaggeration_factor)
		{
			// exaggeration_factor g scales the band around the cutoff by 1 + g, while DC and
			// Nyquist stay at 1.
			if(m_Length == 0)
			{
				return;
			}
			
			int delay_device_a_num = 2;
			int delay_device_b_num = 2;

			float[] a_coefficient = new float[3];
			Array.Clear(a_coefficient, 0, 3);
			
			float[] b_coefficient = new float[3];
			Array.Clear(b_coefficient, 0, 3);
			
			float[] y = new float[m_Length];
			Array.Clear(y, 0, m_Length);
			
			// 係数算出
			iir_peaking(cutoff_frequency/(float)m_SamplingRate, quality_factor, exaggeration_factor, ref a_coefficient, ref b_coefficient);
			
			// フィルタ処理
			for(int n = 0; n < m_Length; n++)
			{
				for(int i = 0; i <= delay_device_b_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += b_coefficient[i] * m_Data[n - i];
					}
				}
				
				for(int i = 1; i <= delay_device_a_num; i++)
				{
					if(n - i >= 0)
					{
						y[n] += -a_coefficient[i] * y[n - i];
					}
				}
			}
			
			m_Data = y;
		}
	
		
		// 波形ごとを上書く(波形のリピート回数指定/何秒から上書くかを指定)
		public void OverlapWave(ref float[] wave_data, int repeat_num = 1, int offset = 0)
		{
			// Adds wave_data onto this buffer starting at sample offset, looping it. repeat_num 0
			// or less loops until the end, e.g. a 100-sample wave, repeat 2, offset 50 covers
			// samples 50 to 249.
			if(m_Length == 0)
			{
				return;
			}
			
			int start_time = offset;
			
			// An offset at or past the last sample does nothing.
			if(start_time >= m_Length - 1)
			{
				return;
			}
	
			int wave_index = 0;
			int count = 0;
			
			// The loop never writes past m_Length, so a long wave_data is cut off at the end of
			// this buffer.
			for(int i = start_time; i < m_Length; i++)
			{	
				// 波形上書き
				m_Data[i] += wave_data[wave_index];
				
				// ループ指定
				if(++wave_index >= wave_data.Length)
				{
					// リピート回数
					if(repeat_num > 0)
					{
						// The count is checked only after a full pass, so repeat_num passes are
						// mixed in completely unless the buffer ends first.
						if(++count >= repeat_num)
						{
							break;
						}
					}
					
					// Restart the overlay from its first sample for the next pass.
					wave_index = 0;
				}
			}
		}
		
		
		//　逆再生（リバース）
		public void ReflectReverse()
		{
			// Reverses time into a new array; channel counts other than 1 or 2 leave the data
			// unchanged.
			if(m_Length == 0)
			{
				return;
			}
			
			float[] data_tmp = new float[m_Length];
			
			// Mono is mirrored sample by sample.
			if(m_Channel == 1)
			{
				for(int n = 0; n < m_Length; n++)
				{
					data_tmp[n] = m_Data[m_Length - n - 1];
				}
				
				m_Data = data_tmp;
			}
			else if(m_Channel == 2)
			{
				// Stereo is reversed frame by frame so channels keep their order, e.g. for 6
				// samples the first output frame is input samples 4 and 5.
				for(int n = 0; n < m_Length/2; n++)
				{
					data_tmp[n*2] = m_Data[m_Length - (n*2 + 1) - 1];
					data_tmp[n*2 + 1] = m_Data[m_Length - (n*2 + 1)];
				}
				
				m_Data = data_tmp;
			}
		}
		
		
		//　反転（位相）
		public void ReflectFlipVertical()
		{
			if(m_Length == 0)
			{
				return;
			}
			
			// Negates each sample, inverting phase without changing loudness.
			for(int n = 0; n < m_Length; n++)
			{
				m_Data[n] *= -1.0f;
			}
		}
	
		
		// リングモジュレーション
		public void ReflectRingModulation(ref RM_INFO rm_info)
		{
			if(m_Length == 0)
			{
				return;
			}
			
			// Multiplies by amplitude times a sine, with sample n at time n /
			// rm_info.m_SamplingRate.
			for(int n = 0; n < m_Length; n++)
			{
				m_Data[n] *= rm_info.m_Amplitude * Mathf.Sin(2.0f * Mathf.PI * rm_info.m_Frequency * n / rm_info.m_SamplingRate);
			}
		}
		
		
		//　波形再生を整数倍速にて実行する。(0.5倍で音程・再生速度1／2、2.0倍で音程・再生速度２倍)
		public void ReflectChangePlaySpeed(ref PCM_INFO pcm_info)
		{
			// Changes duration while keeping pitch, by finding a repeating period in the signal
			// and crossfading over it. Rates above 1 remove one period per block and rates below 1
			// insert one.
			if(m_Length == 0)
			{
				return;
			}
			
			// A rate of exactly 1 leaves the data untouched.
			if(pcm_info.m_PlaySpeedRate == 1.0f)
			{
				return;
			}
			
			if(pcm_info.m_PlaySpeedRate > 1.0f)
			{
				// 作業用配列
				int src_size = (int)(((float)m_Length / pcm_info.m_PlaySpeedRate) + 1.0f);
				// Output length is m_Length / rate + 1, e.g. 44100 samples at rate 2.0 give 22051;
				// any tail the loop does not reach stays zero.
				float[] src = new float[src_size];
				Array.Clear(src, 0, src_size);
				
				int correlation_function_size;
				int search_peak_min;
				int search_peak_max;
				
				// Window length and period search range in samples, all derived from seconds times
				// m_SamplingRate.
				correlation_function_size = (int)((float)m_SamplingRate * pcm_info.m_CorrelationFunctionSizeRate);
				
				// 最大点検索範囲(min)
				search_peak_min = (int)((float)m_SamplingRate * pcm_info.m_SearchPeakMinRate);
				
				// 最大点検索範囲(max)
				search_peak_max = (int)((float)m_SamplingRate * pcm_info.m_SearchPeakMaxRate);
				
				// 作業用変数
				float[] tmp_dat1 = new float[correlation_function_size];
				Array.Clear(tmp_dat1, 0, correlation_function_size);
				
				float[] tmp_dat2 = new float[correlation_function_size];
				Array.Clear(tmp_dat2, 0, correlation_function_size);
				
				// 相関関数
				float[] correlation_function = new float[search_peak_max + 1];
				// Indexed by lag m, so it needs search_peak_max + 1 entries.
				Array.Clear(correlation_function, 0, search_peak_max + 1);
				
				// カウンター
				int j, l;
				int m;
				
				int n;
				
				j = 0;
				l = 0;
				// j reads the input and l writes the output. The loop bound only keeps j +
				// 2*search_peak_max inside the buffer, while the reads reach j + search_peak_max +
				// correlation_function_size - 1, so the window must not exceed search_peak_max.
				while(j + search_peak_max * 2 < m_Length)
				{
					// 第一指定区間の値を一時格納
					for(m = 0; m < correlation_function_size; m++)
					{
						// The reference window starts at the current input position.
						tmp_dat1[m] = m_Data[j + m];
					}
					
					// 最大点格納変数
					float max_peak = 0.0f;
					// If no lag has a positive correlation, the period falls back to
					// search_peak_min; a zero period would leave j unchanged, so
					// m_SearchPeakMinRate must give at least one sample.
					int max_peak_position = search_peak_min;
					
					// For each candidate lag, the dot product of the reference window with the
					// window that many samples later; the largest marks the most likely period.
					for(m = search_peak_min; m <= search_peak_max; m++)
					{	
						for(n = 0; n < correlation_function_size; n++)
						{
							tmp_dat2[n] = m_Data[j + m + n];
						}
						
						correlation_function[m] = 0.0f;
						
						// 相関関数計算
						for(n = 0; n < correlation_function_size; n++)
						{
							correlation_function[m] += tmp_dat1[n]  * tmp_dat2[n];
						}
						
						// Only a strictly larger value replaces the best, so the shortest of equal
						// lags wins.
						if(correlation_function[m] > max_peak)
						{
							max_peak = correlation_function[m];
							max_peak_position = m;
						}
					}
						
					// Writes one period p as a crossfade from the block at j fading out into the
					// block at j + p fading in, collapsing two periods into one.
					for(m = 0; m < max_peak_position; m++)
					{
						src[l + m] = m_Data[j + m] * (max_peak_position - m)/max_peak_position;
						src[l + m] += m_Data[j + m + max_peak_position] * m/max_peak_position;
					}
					
					// Samples copied unchanged after the crossfade, p / (rate - 1) + 1 / rate,
					// e.g. p 200 at rate 1.5 gives 400, so 600 input samples become 400 output
					// samples.
					int iSrcLength2 = (int)(max_peak_position / (pcm_info.m_PlaySpeedRate - 1.0f) + 1.0f/pcm_info.m_PlaySpeedRate);
			
					// The copy starts at m = p and continues from input j + m + p, after the two
					// periods just merged.
					for(m = max_peak_position; m < iSrcLength2; m++)
					{
						// Stops at the end of the input or the output, whichever comes first.
						if(j + m + max_peak_position >= m_Length)
						{
							break;
						}
						
						if(l + m >= src.Length)
						{
							break;
						}
						
						src[l + m] = m_Data[j + m + max_peak_position];
					}
					
					// Input advances past both merged periods and the copy; output advances only
					// by the copied span, e.g. rate 2.0 with p 200 gives 400 in and 200 out.
					j +=  max_peak_position + iSrcLength2;
					l +=  iSrcLength2;
				}
				
				// The shorter buffer replaces the data, and the duration is recomputed from the
				// new length.
				m_Length = src.Length;
				m_Data = src;
				m_PlaySec = (float)m_Length/(float)m_SamplingRate;		
			}
			else if(pcm_info.m_PlaySpeedRate < 1.0f)
			{
				// 作業用配列
				int src_size = (int)(((float)m_Length / pcm_info.m_PlaySpeedRate) + 1.0f);
				// Output length is m_Length / rate + 1, e.g. rate 0.5 roughly doubles it.
				float[] src = new float[src_size];
				Array.Clear(src, 0, src_size);
			
				int correlation_function_size;
				int search_peak_min;
				int search_peak_max;
				
				correlation_function_size = (int)((float)m_SamplingRate * pcm_info.m_CorrelationFunctionSizeRate);
				
				// 最大点検索範囲(min)
				search_peak_min = (int)((float)m_SamplingRate * pcm_info.m_SearchPeakMinRate);
				
				// 最大点検索範囲(max)
				search_peak_max = (int)((float)m_SamplingRate * pcm_info.m_SearchPeakMaxRate);
				
				// 作業用変数
				float[] tmp_dat1 = new float[correlation_function_size];
				Array.Clear(tmp_dat1, 0, correlation_function_size);
				
				float[] tmp_dat2 = new float[correlation_function_size];
				Array.Clear(tmp_dat2, 0, correlation_function_size);
				
				// 相関関数
				float[] correlation_function = new float[search_peak_max + 1];
				Array.Clear(correlation_function, 0, search_peak_max + 1);
				
				// カウンター
				int j, k, l;
				int m;
				
				int n;
				
				j = 0;
				k = 0;
				l = 0;
				// Same period search as the faster branch; only the way blocks are written
				// differs.
				while(j + search_peak_max * 2 < m_Length)
				{
					// 第一指定区間の値を一時格納
					for(m = 0; m < correlation_function_size; m++)
					{
						tmp_dat1[m] = m_Data[j + m];
					}
					
					// 最大点格納変数
					float max_peak = 0.0f;
					int max_peak_position = search_peak_min;
					
					for(m = search_peak_min; m <= search_peak_max; m++)
					{	
						for(n = 0; n < correlation_function_size; n++)
						{
							tmp_dat2[n] = m_Data[j + m + n];
						}
						
						correlation_function[m] = 0.0f;
						
						// 相関関数計算
						for(n = 0; n < correlation_function_size; n++)
						{	
							correlation_function[m] += tmp_dat1[n]  * tmp_dat2[n];
						}
						
						if(correlation_function[m] > max_peak)
						{
							max_peak = correlation_function[m];
							max_peak_position = m;
						}
					}
					
					// First the period at j is copied unchanged.
					for(m = 0; m < max_peak_position; m++)
					{
						src[l + m] = m_Data[j + m];
					}
						
					// Then a second copy crossfades from the block at j + p into the block at j,
					// so one period is repeated and the output gains p samples.
					for(m = 0; m < max_peak_position; m++)
					{
						src[l + m + max_peak_position] = m_Data[j + m + max_peak_position] * (max_peak_position - m)/max_peak_position;
						src[l + m + max_peak_position] += m_Data[j + m] * m/max_peak_position;
					}
			
					// Input samples consumed per block, p*rate/(1 - rate) rounded, e.g. p 200 at
					// rate 0.8 gives 800, written out as 1000.
					int iSrcLength2 = (int)((float)max_peak_position * pcm_info.m_PlaySpeedRate / (1.0f - pcm_info.m_PlaySpeedRate) + 0.5f);
					// k is where the repeated period ends in the output, so the following copy
					// lands after it.
					k = l + max_peak_position;
			
					// Copies input j + m to output k + m for m from p, after the two written
					// periods.
					for(m = max_peak_position; m < iSrcLength2; m++)
					{	
						if(j + m >= m_Length)
						{
							break;
						}
						
						if(k + m >= src.Length)
						{
							break;
						}
						
						src[k + m] = m_Data[j + m];
					}
					
					// Input advances by the consumed span, and output by that span plus the
					// inserted period.
					j +=  iSrcLength2;
					l +=  max_peak_position + iSrcLength2;
				}
				
				// The longer buffer replaces the data, and the duration is recomputed.
				m_Length = src.Length;
				m_Data = src;
				m_PlaySec = (float)m_Length/(float)m_SamplingRate;		
			}
		}
		
		
		
		// 強制ピッチ変換
		// 第一引数：	変換ピッチ比 0.5 = 半音低くなる / 2 = 半音高くなる
		// 第二引数：	ピッチ反映の細かさ
		public void ReflectChangePitch(float pitch = 1.0f, int w_size = 8)
		{
			// pitch is a read-rate ratio, e.g. 2.0 reads every second input position and yields
			// about half as many samples, so at the same playback rate the sound is shorter and
			// higher.
			if(m_Length == 0)
			{
				return;
			}
		
			// Output length is m_Length / pitch + 1, e.g. 1000 samples at pitch 2.0 give 501.
			int src_size = (int)((float)m_Length / pitch) + 1;
			float[] src = new float[src_size];
			Array.Clear(src, 0, src_size);
			
			float	index = 0;
			int		index_int = 0;
			int		n_start = 0;
			
			// Band-limited interpolation: each output sample is a windowed sinc sum of input
			// samples around its fractional position.
			for(int i = 0; i < src_size; i++)
			{
				// Position of output sample i in the input, e.g. pitch 0.75 and i 3 give 2.25.
				index = pitch * i;
				index_int = (int)index;
	
				// On an exact integer position the window starts at that sample; otherwise it
				// starts one later, so for position 2.25 and w_size 8 the taps run from n = -1 to
				// 6.
				if(index == index_int)
				{
					n_start = index_int;
				}
				else
				{
					n_start = index_int + 1;
				}
				
				// Taps outside 0..m_Length-1 are skipped, which treats samples beyond the buffer
				// as silence.
				for(int n = n_start - w_size/2; n <= index_int + w_size/2; n++)
				{
					if(n >= 0 && n < m_Length)
					{
						// sinc weight times a raised-cosine taper of width 2*w_size + 1 samples,
						// smoothing the cut-off of the sinc.
						src[i] += m_Data[n] * MathManager.Sinc(Mathf.PI * (index - n)) * (0.5f + 0.5f * Mathf.Cos(2.0f * Mathf.PI * (index - n)/(w_size * 2 + 1)));
					}
				}
			}
			
			// The resampled buffer replaces the data, and the duration is recomputed.
			m_Length = src.Length;
			m_Data = src;
			m_PlaySec = (float)m_Length/(float)m_SamplingRate;	
		}
		
		//　任意の再生速度で波形再生し、ピッチシフトを行う
		public void ReflectChangePitchShift(ref PCM_INFO pcm_info)
		{
			// Changes pitch by 1 / m_PlaySpeedRate while keeping the length: it first
			// time-stretches as ReflectChangePlaySpeed does, then resamples back to the original
			// sample count.
			if(m_Length == 0)
			{
				return;
			}
			
			// The original length is kept because the resampling step writes exactly that many
			// samples.
			int orign_size = m_Length;
		
			if(pcm_info.m_PlaySpeedRate == 1.0f)
			{
				return;
			}
			
			// Rate above 1: shorten in time first, then stretch back by interpolation, which
			// lowers the pitch, e.g. rate 2.0 gives half the pitch.
			if(pcm_info.m_PlaySpeedRate > 1.0f)
			{
				// 作業用配列
				int src_size = (int)(((float)m_Length / pcm_info.m_PlaySpeedRate) + 1.0f);
				float[] src = new float[src_size];
				Array.Clear(src, 0, src_size);
				
				int correlation_function_size;
				int search_peak_min;
				int search_peak_max;
				
				correlation_function_size = (int)((float)m_SamplingRate * pcm_info.m_CorrelationFunctionSizeRate);
				
				// 最大点検索範囲(min)
				search_peak_min = (int)((float)m_SamplingRate * pcm_info.m_SearchPeakMinRate);
				
				// 最大点検索範囲(max)
				search_peak_max = (int)((float)m_SamplingRate * pcm_info.m_SearchPeakMaxRate);
				
				// 作業用変数
				float[] tmp_dat1 = new float[correlation_function_size];
				Array.Clear(tmp_dat1, 0, correlation_function_size);
				
				float[] tmp_dat2 = new float[correlation_function_size];
				Array.Clear(tmp_dat2, 0, correlation_function_size);
				
				// 相関関数
				float[] correlation_function = new float[search_peak_max + 1];
				Array.Clear(correlation_function, 0, search_peak_max + 1);
				
				// カウンター
				int j, l;
				int m;
				
				int n;
				
				j = 0;
				l = 0;
				// Same period-search time compression as in ReflectChangePlaySpeed.
				while(j + search_peak_max * 2 < m_Length)
				{
					// 第一指定区間の値を一時格納
					for(m = 0; m < correlation_function_size; m++)
					{
						tmp_dat1[m] = m_Data[j + m];
					}
					
					// 最大点格納変数
					float max_peak = 0.0f;
					int max_peak_position = search_peak_min;
					
					for(m = search_peak_min; m <= search_peak_max; m++)
					{	
						for(n = 0; n < correlation_function_size; n++)
						{
							tmp_dat2[n] = m_Data[j + m + n];
						}
						
						correlation_function[m] = 0.0f;
						
						// 相関関数計算
						for(n = 0; n < correlation_function_size; n++)
						{
							correlation_function[m] += tmp_dat1[n]  * tmp_dat2[n];
						}
						
						if(correlation_function[m] > max_peak)
						{
							max_peak = correlation_function[m];
							max_peak_position = m;
						}
					}
						
					for(m = 0; m < max_peak_position; m++)
					{
						src[l + m] = m_Data[j + m] * (max_peak_position - m)/max_peak_position;
						src[l + m] += m_Data[j + m + max_peak_position] * m/max_peak_position;
					}
					
					int iSrcLength2 = (int)(max_peak_position / (pcm_info.m_PlaySpeedRate - 1.0f) + 1.0f/pcm_info.m_PlaySpeedRate);
			
					for(m = max_peak_position; m < iSrcLength2; m++)
					{
						if(j + m + max_peak_position >= m_Length)
						{
							break;
						}
						
						if(l + m >= src.Length)
						{
							break;
						}
						
						src[l + m] = m_Data[j + m + max_peak_position];
					}
					
					j +=  max_peak_position + iSrcLength2;
					l +=  iSrcLength2;
				}
			
				// Resampling step 1 / rate, e.g. 0.5 for rate 2.0, reads the shortened buffer at
				// half steps so it fills orign_size samples.
				float into = 1.0f / pcm_info.m_PlaySpeedRate;
				
				// 作業用データ
				int w_size = 8;
				
				// The result has orign_size samples, so m_Length and m_PlaySec stay as they were.
				float[] src2 = new float[orign_size];
				Array.Clear(src2, 0, orign_size);
			
				float	index = 0;
				int		index_int = 0;
				int		n_start = 0;
				
				// Same windowed-sinc interpolation as ReflectChangePitch, now reading from the
				// stretched buffer.
				for(int i = 0; i < orign_size; i++)
				{
					// Position in the stretched buffer, e.g. step 0.5 and i 5 give 2.5.
					index = into * i;
					index_int = (int)index;
		
					if(index == index_int)
					{
						n_start = index_int;
					}
					else
					{
						n_start = index_int + 1;
					}
					
					for(int o = n_start - w_size/2; o <= index_int + w_size/2; o++)
					{
						if(o >= 0 && o < src_size)
						{
							src2[i] += src[o] * MathManager.Sinc(Mathf.PI * (index - o)) * (0.5f + 0.5f * Mathf.Cos(2.0f * Mathf.PI * (index - o)/(w_size * 2 + 1)));
						}
					}
				}
				
				// Only the data array is replaced; the length is the same as before.
				m_Data = src2;
			}
			else if(pcm_info.m_PlaySpeedRate < 1.0f)
			{
				// 作業用配列
				int src_size = (int)(((float)m_Length / pcm_info.m_PlaySpeedRate) + 1.0f);
				float[] src = new float[src_size];
				Array.Clear(src, 0, src_size);
			
				int correlation_function_size;
				int search_peak_min;
				int search_peak_max;
				
				correlation_function_size = (int)((float)m_SamplingRate * pcm_info.m_CorrelationFunctionSizeRate);
				
				// 最大点検索範囲(min)
				search_peak_min = (int)((float)m_SamplingRate * pcm_info.m_SearchPeakMinRate);
				
				// 最大点検索範囲(max)
				search_peak_max = (int)((float)m_SamplingRate * pcm_info.m_SearchPeakMaxRate);
				
				// 作業用変数
				float[] tmp_dat1 = new float[correlation_function_size];
				Array.Clear(tmp_dat1, 0, correlation_function_size);
				
				float[] tmp_dat2 = new float[correlation_function_size];
				Array.Clear(tmp_dat2, 0, correlation_function_size);
				
				// 相関関数
				float[] correlation_function = new float[search_peak_max + 1];
				Array.Clear(correlation_function, 0, search_peak_max + 1);
				
				// カウンター
				int j, k, l;
				int m;
				
				int n;
				
				j = 0;
				k = 0;
				l = 0;
				// Rate below 1: lengthen in time first, then compress by interpolation, which
				// raises the pitch, e.g. rate 0.5 gives double the pitch.
				while(j + search_peak_max * 2 < m_Length)
				{
					// 第一指定区間の値を一時格納
					for(m = 0; m < correlation_function_size; m++)
					{
						tmp_dat1[m] = m_Data[j + m];
					}
					
					// 最大点格納変数
					float max_peak = 0.0f;
					int max_peak_position = search_peak_min;
					
					for(m = search_peak_min; m <= search_peak_max; m++)
					{	
						for(n = 0; n < correlation_function_size; n++)
						{
							tmp_dat2[n] = m_Data[j + m + n];
						}
						
						correlation_function[m] = 0.0f;
						
						// 相関関数計算
						for(n = 0; n < correlation_function_size; n++)
						{	
							correlation_function[m] += tmp_dat1[n]  * tmp_dat2[n];
						}
						
						if(correlation_function[m] > max_peak)
						{
							max_peak = correlation_function[m];
							max_peak_position = m;
						}
					}
					
					for(m = 0; m < max_peak_position; m++)
					{
						src[l + m] = m_Data[j + m];
					}
						
					for(m = 0; m < max_peak_position; m++)
					{
						src[l + m + max_peak_position] = m_Data[j + m + max_peak_position] * (max_peak_position - m)/max_peak_position;
						src[l + m + max_peak_position] += m_Data[j + m] * m/max_peak_position;
					}
			
					int iSrcLength2 = (int)((float)max_peak_position * pcm_info.m_PlaySpeedRate / (1.0f - pcm_info.m_PlaySpeedRate) + 0.5f);
					k = l + max_peak_position;
			
					for(m = max_peak_position; m < iSrcLength2; m++)
					{	
						if(j + m >= m_Length)
						{
							break;
						}
						
						if(k + m >= src.Length)
						{
							break;
						}
						
						src[k + m] = m_Data[j + m];
					}
					
					j +=  iSrcLength2;
					l +=  max_peak_position + iSrcLength2;
				}
				
				// ピッチシフトを行う
				float into = 1.0f / pcm_info.m_PlaySpeedRate;
				
				// 作業用データ
				int w_size = 8;
				
				// Resampled back to the original length, so the duration does not change.
				float[] src3 = new float[orign_size];
				Array.Clear(src3, 0, orign_size);
			
				float	index = 0;
				int		index_int = 0;
				int		n_start = 0;
				
				for(int i = 0; i < orign_size; i++)
				{
					index = into * i;
					index_int = (int)index;
		
					if(index == index_int)
					{
						n_start = index_int;
					}
					else
					{
						n_start = index_int + 1;
					}
					
					for(int o = n_start - w_size/2; o <= index_int + w_size/2; o++)
					{
						if(o >= 0 && o < src_size)
						{
							src3[i] += src[o] * MathManager.Sinc(Mathf.PI * (index - o)) * (0.5f + 0.5f * Mathf.Cos(2.0f * Mathf.PI * (index - o)/(w_size * 2 + 1)));
						}
					}
				}
				
				// Only the data array is replaced; the length fields are unchanged.
				m_Data = src3;
			}
		}
		
		
		// ディレイ
		// 第１引数：　減衰率　0.5 = 減衰様式
		// 第２引数：　ディレイ時間　0.5 = 0.5秒異常前の波形を本来の波形と下位する
		// 第３引数：　リバーブ回数（n回のディレイ時間の時間文に対して追加の波形を適応）
		public void ReflectDelay(float attenuation_rate, float delay_time, int repeat_num)
		{
			// Adds repeat_num decaying echoes, each delay_time seconds further back, read from the
			// unprocessed input so there is no feedback.
			if(m_Length == 0)
			{
				return;
			}
			
			// A repeat_num of 1 or less returns without adding any echo.
			if(repeat_num <= 1)
			{
				return;
			}
			
			// A separate output buffer keeps the echoes reading dry samples.
			float[] src = new float[m_Length];
			Array.Clear(src, 0, m_Length);
			
			for(int n = 0; n < m_Length; n++)
			{
				src[n] = m_Data[n];
				
				// ディレイ回数の指定データ分繰り返す
				for(int i = 1; i <= repeat_num; i++)
				{
					// 元の時刻からnセット（i）前の波形情報を取得する
					int index = (int)(n - i * m_SamplingRate * delay_time);
					
					// Echo i comes from i * rate * delay_time samples earlier, e.g. 0.25 s at
					// 44100 gives 11025, 22050, 33075; taps before the start are skipped.
					if(index >= 0)
					{
						// Gain attenuation_rate^i, e.g. 0.5 gives 0.5, 0.25, 0.125.
						src[n] += (Mathf.Pow(attenuation_rate, i) * m_Data[index]);
					}
				}
			}
			
			// The length stays the same, so echoes that would fall after the end are lost.
			m_Data = src;
		}
		
		// リバーブ
		// 第１引数：　減衰率　0.5 = 減衰様式
		// 第２引数：　ディレイ時間　0.5 = 0.5秒異常前の波形を本来の波形と下位する
		// 第３引数：　リバーブ回数（n回のディレイ時間の時間文に対して追加の波形を適応）
		public void ReflectReverb(float attenuation_rate, float delay_time, int repeat_num)
		{
			// Uses the same multi-tap echo as ReflectDelay.
			ReflectDelay(attenuation_rate, delay_time, repeat_num);
		}
		
		//　ハードクリッピング
		public void ReflectHardClipping(float gain, float level)
		{
			// Amplifies, clamps to -1..1, then scales, e.g. 0.6 with gain 2 becomes 1.2, then 1.0,
			// then 0.5 with level 0.5.
			if(m_Length == 0)
			{
				return;
			}
			
			for(int i = 0; i < m_Length; i++)
			{
				// The clamp runs after the gain, so only the amplified signal is clipped.
				m_Data[i] *= gain;
				
				// The clamp limits are fixed at plus and minus 1 regardless of level.
				if(m_Data[i] > 1.0f)
				{
					m_Data[i] = 1.0f;
				}
				else if(m_Data[i] < -1.0f)
				{
					m_Data[i] = -1.0f;
				}
	
				// level is applied last, so it sets the output ceiling.
				m_Data[i] *= level;
	
			}			
		}
		
		//　ソフトクリッピング
		public void ReflectOverdrive(float gain, float level)
		{
			// Arctangent curve that is not symmetric: positive values map into 0..1 and negative
			// values into a tenth of that range.
			if(m_Length == 0)
			{
				return;
			}
			
			for(int i = 0; i < m_Length; i++)
			{
				m_Data[i] *= gain;
				
				// atan(x) / (pi/2) approaches 1 for large x, e.g. 1 becomes 0.5.
				if(m_Data[i] >= 0)
				{
					m_Data[i] = Mathf.Atan(m_Data[i]) / (0.5f * Mathf.PI);
				}
				else if(m_Data[i] < 0)
				{
					// The extra 0.1 shrinks negative half-waves, e.g. -1 becomes -0.05.
					m_Data[i] = Mathf.Atan(m_Data[i]) / (0.5f * Mathf.PI) * 0.1f;
				}
				
				m_Data[i] *= level;
			}	
		}
		
		//　コンプレッサー
		public void ReflectCompressor(float threshold, float ratio)
		{
			// Above plus or minus threshold the slope becomes ratio, then make-up gain restores
			// the peak.
			if(m_Length == 0)
			{
				return;
			}
			
	        // Make-up gain 1 / (threshold + (1 - threshold) * ratio) maps a full-scale 1.0 back to
	        // 1.0, e.g. threshold 0.5 and ratio 0.5 give 1/0.75.
	        float level_decision_value = 1.0f / (threshold + (1.0f - threshold) * ratio);
			
			for(int i = 0; i < m_Length; i++)
			{
				// In that example 0.8 becomes 0.65, which the make-up gain raises to about 0.867.
				if(m_Data[i] > threshold)
				{
					m_Data[i] = threshold + ((m_Data[i] - threshold) * ratio);
				}
				else if(m_Data[i] < -threshold)
				{
					m_Data[i] = -threshold + ((m_Data[i] + threshold) * ratio);
				}
				
				// Every sample, compressed or not, gets the make-up gain.
				m_Data[i] *= level_decision_value;
			}
		}
		
		//　トレモロ
		public void ReflectTremolo(float intensity, float speed_hz)
		{
			// Gain 1 + intensity * sin(2*pi*speed_hz*t), e.g. intensity 0.5 swings between 0.5 and
			// 1.5.
			if(m_Length == 0)
			{
				return;
			}
			
			for(int i = 0; i < m_Length; i++)
			{
				// The phase uses m_SamplingRate, so for interleaved stereo the modulation runs
				// twice as fast.
				m_Data[i] *= 1.0f + intensity * Mathf.Sin(2.0f * Mathf.PI * speed_hz * i / m_SamplingRate);
			}
		}
		
		//　ビブラート
		public void ReflectVibrato(float delay, float depth, float rate)
		{
			// Reads each sample from a delay that sweeps sinusoidally, giving a pitch wobble;
			// delay and depth are in seconds.
			if(m_Length == 0)
			{
				return;
			}
			
			float[] data_tmp = new float[m_Length];
			Array.Clear(data_tmp, 0, m_Length);
			
	        // Seconds become samples, e.g. delay 0.002 and depth 0.001 at 44100 give 88.2 plus or
	        // minus 44.1.
	        delay *= m_SamplingRate;
	        depth *= m_SamplingRate;
			
			for(int i = 0; i < m_Length; i++)
			{
				// Current delay in samples at output i.
				float tmp_depth = delay + depth * Mathf.Sin(2.0f * Mathf.PI * rate * i / m_SamplingRate);
				float index_f = i - tmp_depth;
				int index_i = (int)index_f;
				float index_r = index_f - index_i;
				
				// Linear interpolation between the two neighbours of the fractional position;
				// positions before the start stay 0.
				if(index_i >= 0 && index_i + 1 < m_Length)
				{
					data_tmp[i] = index_r * m_Data[index_i + 1] + (1.0f - index_r) * m_Data[index_i];
				}
			}
			
			// Only the delayed signal is kept, without the dry one, unlike ReflectChorus.
			m_Data = data_tmp;
		}
		
		//　コーラス
		public void ReflectChorus(float delay, float depth, float rate)
		{
			// Same sweep as ReflectVibrato, added to the dry signal.
			if(m_Length == 0)
			{
				return;
			}
			
			float[] data_tmp = new float[m_Length];
			Array.Clear(data_tmp, 0, m_Length);
			
	        delay *= m_SamplingRate;
	        depth *= m_SamplingRate;
			
			for(int i = 0; i < m_Length; i++)
			{
				// The dry sample is copied first and the swept copy is added to it.
				data_tmp[i] = m_Data[i];
				
				float tmp_depth = delay + depth * Mathf.Sin(2.0f * Mathf.PI * rate * i / m_SamplingRate);
				float index_f = i - tmp_depth;
				int index_i = (int)(index_f);
				float index_r = index_f - index_i;
				
				if(index_i >= 0 && index_i + 1 < m_Length)
				{
					// Unlike the vibrato, the swept copy is added, so peaks can go past plus or
					// minus 1.
					data_tmp[i] += index_r * m_Data[index_i + 1] + (1.0f - index_r) * m_Data[index_i];
				}
			}
			
			m_Data = data_tmp;
		}
		
		//　フランジャ
		//　　フランジャーは、コーラスやビブラートに比べディレイ時間が短いものです。60年代にテープを２台並べてス
		//　ピーカから同時にだし、その音をもう１台のテープ・デッキで録音再生し音を合成し、それを繰り返す奏法が作
		//　られた。テープ２台が同じ速さだと音の高低は変化しないで、かすかなうなりが感じられるのだけで、動きのや
		//　や遅いテープが２つある装置でコーラス効果をつくり出していた。
		//　その際、フランジャーと呼ばれた技法に由来する。
		//　要は、コーラスやビブラートに比べて、深さや周期が浅いエフェクターだと思えばいいく、理論はまったく同じ。
		public void ReflectFlanger(float delay, float depth, float rate)
		{
			// Uses the same dry-plus-swept mix as the chorus; only the delay and depth the caller
			// passes differ.
			ReflectChorus(delay, depth, rate);
		}
		
		//　ステレオ擬似化
		public void ReflectPseudoStereo(float displace = 0.005f)
		{
			// Builds interleaved stereo from mono: left is (x[n] + x[n-d]) / 2 and right is (x[n]
			// - x[n-d]) / 2, with d = displace seconds.
			if(m_Length == 0)
			{
				return;
			}
			
			// Already stereo data is left as it is.
			if(m_Channel == 2)
			{
				return;
			}
			
			// The channel count is set before the size so that the buffer gets two samples per
			// input sample.
			m_Channel = 2;
			
			int src_size = m_Length * m_Channel;
			float[] src = new float[src_size];
			Array.Clear(src, 0, src_size);
			
			// Seconds to samples, e.g. 0.005 at 44100 gives 220.5.
			displace *= (float)m_SamplingRate;
			
			for(int n = 0; n < m_Length; n++)
			{
				// The cast truncates toward zero, so frames whose index comes out negative stay
				// silent at the start.
				int displace_index = (int)(n - displace);
				
				if(displace_index >= 0)
				{
					// Sum and difference of the two copies go to the left and right samples of
					// frame n.
					src[n * 2] = (m_Data[n] + m_Data[displace_index])/2.0f;
					src[n * 2 + 1] = (m_Data[n] - m_Data[displace_index])/2.0f;
				}
			}
			
			// The sample count doubles, while m_PlaySec keeps its old value.
			m_Length = src_size;
			m_Data = src;
		}
		
		//　ゲート処理
		// 第一引数：しきい値
		public void ReflectNoiseGate(float threshold = 0.02f)
		{
			// Each sample within plus or minus threshold is set to 0, judged per sample rather
			// than by envelope.
			if(m_Length == 0)
			{
				return;
			}
			
			for(int n = 0; n < m_Length; n++)
			{
				// Both bounds are inclusive, so a sample exactly at the threshold is silenced.
				if(m_Data[n] <= threshold && m_Data[n] >= -threshold)
				{
					m_Data[n] = 0.0f;
				}
			}
		}
		
		// ノイズサプレッサ処理
		public void ReflectNoiseSuppressor(float threshold = 0.5f, int dft_size = 1024)
		{
			// Spectral subtraction: frames of dft_size with 50% overlap are windowed, transformed,
			// reduced by threshold in magnitude with the phase kept, inverse transformed and
			// overlap-added. dft_size must be a power of two.
			if(m_Length == 0)
			{
				return;
			}
			
			float[] dat_s = new float[m_Length];
			Array.Clear(dat_s, 0, m_Length);
			
			int n;
			int i, k;
			
			// 波形の分割数
			int n_split;
			
			// ハニング窓
			float[] window = new float[dft_size];
			// Hann windows at half overlap sum to about 1, which keeps the level steady after
			// overlap-add.
			HanningWindow(ref window, dft_size);
	
			float[] tmp_dat1 = new float[dft_size];
			float[] tmp_dat2 = new float[dft_size];
	
			float[] tmp_dat3 = new float[dft_size];
			float[] tmp_dat4 = new float[dft_size];
		
			float[] spect = new float[dft_size];
			float[] theta = new float[dft_size];
			
			Array.Clear(tmp_dat1, 0, dft_size);
			Array.Clear(tmp_dat2, 0, dft_size);
	
			Array.Clear(tmp_dat3, 0, dft_size);
			Array.Clear(tmp_dat4, 0, dft_size);
			
			Array.Clear(spect, 0, dft_size);
			Array.Clear(theta, 0, dft_size);
		
			// Frame count, e.g. 44100 samples and size 1024 give (44100 - 512) / 512 = 85 frames;
			// samples after the last frame stay 0 in the output.
			n_split = (m_Length - dft_size/2) / (dft_size/2);
			
			// Frame i starts at i * dft_size / 2.
			for(i = 0; i < n_split; i++)
			{
				k = (dft_size / 2) * i;
				
				// 波形にハニング窓をかける
				for(n = 0; n < dft_size; n++)
				{
					// Imaginary input starts at 0 for a real signal.
					tmp_dat1[n] = m_Data[k + n] * window[n];
					tmp_dat2[n] = 0;
				}
				
				// フーリエ変換
				fft(ref tmp_dat1, ref tmp_dat2, dft_size);
				
				// 周波数スペクトル、位相スペクトルを求める
				for(n = 0; n < dft_size; n++)
				{
			        // Magnitude of each bin, followed by its phase.
			        spect[n] = Mathf.Sqrt(tmp_dat1[n] * tmp_dat1[n] + tmp_dat2[n] * tmp_dat2[n]);
			
			        // 逆正接ラジアン値
			        if(tmp_dat2[n] != 0 && tmp_dat1[n] != 0)
			        {
						theta[n] = Mathf.Atan2(tmp_dat2[n], tmp_dat1[n]);
			        }
				}
				
				// ノイズ除去
				for(n = 0; n < dft_size; n++)
				{
					// The same threshold is subtracted from every bin and negative results become
					// 0.
					spect[n] -= threshold;
					
			        if(spect[n] < 0)
			        {
			            spect[n] = 0;
			        }
				}
				
				// フーリエ逆変換
				for(n = 0; n < dft_size; n++)
				{
					// Rebuild the complex spectrum from the reduced magnitude and the kept phase.
					tmp_dat3[n] = spect[n] * Mathf.Cos(theta[n]);
					tmp_dat4[n] = spect[n] * Mathf.Sin(theta[n]);
				}
				
				// Only the real part of the inverse is used below.
				ifft(ref tmp_dat3, ref tmp_dat4, dft_size);
				
				// オーバーラップ
				for(n = 0; n < dft_size; n++)
				{
					// Overlap-add into the output at the frame's start.
					dat_s[k + n] += tmp_dat3[n];
				}
			}
				
			// The length is unchanged; the processed buffer replaces the data.
			m_Data = dat_s;
		}

		// 周波数特性変更（解析合成手法）
		// 第１引数：オフセットするインデックス数（+ならば高域カット、-なら低域カット）
		public void ReflectChangeFrequencyCharacteristic(int x_offset, int dft_size = 1024)
		{
			// Moves every FFT bin of each half-overlapped Hann frame by x_offset bins, then
			// resynthesises by overlap-add.
			if(m_Length == 0)
			{
				return;
			}
			
			float[] data_tmp = new float[m_Length];
			Array.Clear(data_tmp, 0, m_Length);
			
			// Same frame count rule as ReflectNoiseSuppressor, with dft_size a power of two.
			int n_split = (m_Length - dft_size/2) / (dft_size/2);
			
			float[] window = new float[dft_size];
			HanningWindow(ref window, dft_size);
			
			float[] tmp_dat1 = new float[dft_size];
			float[] tmp_dat2 = new float[dft_size];
			
			Array.Clear(tmp_dat1, 0, dft_size);
			Array.Clear(tmp_dat2, 0, dft_size);
			
			float[] x_offseted = new float[dft_size];
			
			for(int i = 0; i < n_split; i++)
			{
				int index = (dft_size / 2) * i;
				
				for(int n = 0; n < dft_size; n++)
				{
					// Windowed frame at index, with zero imaginary part.
					tmp_dat1[n] = m_Data[index + n] * window[n];
					tmp_dat2[n] = 0;
				}
				
				// フーリエ変換
				fft(ref tmp_dat1, ref tmp_dat2, dft_size);
				
				// A positive offset moves bin b to b + x_offset, dropping the top x_offset bins
				// and zeroing the lowest, e.g. 1 bin is about 43 Hz at 1024 points and 44100 Hz.
				if(x_offset > 0)
				{
					Array.Clear(x_offseted, 0, dft_size);
					
					// Copying through x_offseted avoids overlapping source and destination in one
					// array.
					Array.Copy(tmp_dat1, 0, x_offseted, x_offset, dft_size - x_offset);
					
					Array.Copy(x_offseted, 0, tmp_dat1, 0, dft_size);
					
					Array.Clear(x_offseted, 0, dft_size);
					
					Array.Copy(tmp_dat2, 0, x_offseted, x_offset, dft_size - x_offset);
					
					Array.Copy(x_offseted, 0, tmp_dat2, 0, dft_size);
				}
				else if(x_offset < 0)
				{
					// A negative offset moves bins down by its absolute value and zeroes the top
					// ones.
					int abs_offset = -x_offset;
					
					Array.Clear(x_offseted, 0, dft_size);
					
					// Reads from abs_offset onward into the start of the scratch array.
					Array.Copy(tmp_dat1, abs_offset, x_offseted, 0, dft_size - abs_offset);
					
					Array.Copy(x_offseted, 0, tmp_dat1, 0, dft_size);
					
					Array.Clear(x_offseted, 0, dft_size);
					
					Array.Copy(tmp_dat2, abs_offset, x_offseted, 0, dft_size - abs_offset);
					
					Array.Copy(x_offseted, 0, tmp_dat2, 0, dft_size);
				}
				
				// フーリエ逆変換
				ifft(ref tmp_dat1, ref tmp_dat2, dft_size);
				
				for(int n = 0; n < dft_size; n++)
				{
					// Only the real part of the inverse transform is overlap-added.
					data_tmp[index + n] += tmp_dat1[n];
				}
			}
			
			m_Data = data_tmp;
		}
	
		
	
		// 波形の一部を０埋めする
		// 第１引数：　時刻
		public void ReflectZeroFillJumpy(float time)
		{
			// Zeroes alternating blocks of time seconds: the first block is silenced and the next
			// kept, e.g. 0.1 s at 44100 gives 4410-sample blocks. time must give at least one
			// sample, since n2 is used as a modulus.
			int n2 = (int)(m_SamplingRate * time);
			
			for(int n = 0; n < m_Length; n++)
			{
				// Block parity comes from n modulo 2*n2.
				if(n % (n2 * 2) < n2)
				{
					m_Data[n] = 0f;
				}
			}
		}
		
		// ダウンサンプリング
		// 第１引数：　ダウンサンプリング・レート
		public void ReflectDownSampling(int down_sampling_rate = 8000)
		{
			// Converts to a lower rate by low-pass filtering with a windowed-sinc FIR and taking
			// samples at a stride of old rate over new rate.
			if(m_Length == 0)
			{
				return;
			}
	
			// Requests at or above the current rate do nothing.
			if(down_sampling_rate >= m_SamplingRate)
			{
				return;
			}
			
			// The output buffer is mono with the same duration, e.g. 1.0 s at 8000 gives 8000
			// samples.
			WaveData src_wave = new WaveData(m_PlaySec, down_sampling_rate, 16, 1, 0.1f, 500.0f, 0.1f);
			
			// Input samples per output sample, e.g. 44100 / 8000 = 5.5125.
			float rate = (float)m_SamplingRate/(float)src_wave.m_SamplingRate;
			// Cutoff 0.45 of the new Nyquist expressed against the old rate, e.g. 0.45 / 5.5125 is
			// about 0.0816, roughly 3600 Hz.
			float f = 0.45f/rate;
			
			// Transition width, which sets the filter order below.
			float move = 0.1f/ rate;
			
			// フィルター次数を決定
			int dn = ((int)((3.1f / move) + 0.5f)) - 1;
	
			// フィルター定義
			if(dn % 2 == 1)
			{
				// The order is made even so the taps centre on a whole sample, e.g. 3.1 / 0.01814
				// gives 170 after rounding and subtracting 1, which is already even, so 171 taps.
				dn++;
			}
		
			float[] b = new float[dn + 1];
			float[] window = new float[dn + 1];
	
			// 窓関数作成
	
			HanningWindow(ref window, (dn + 1));
			
			// フィルター
			fir_lpf(f, dn, ref b, ref window);
			
			// Output sample i filters input around position i * rate, centred by dn / 2.
			for(int i = 0; i < src_wave.m_Length; i++)
			{
				for(int j = 0; j <= dn; j++)
				{
					// Taps falling outside the input are skipped.
					if(((i * rate + dn/2 - j) >= 0) && ((i * rate + dn/2 - j) < m_Length))
					{
						src_wave.m_Data[i] += b[j] * m_Data[(int)(i * rate + dn/2 - j)];
					}
				}
			}
			
			// Rate, length and data are taken from the temporary; m_PlaySec stays the same.
			m_SamplingRate = src_wave.m_SamplingRate;
			m_Length = src_wave.m_Length;
			m_Data = src_wave.m_Data;
		}
		
		// アップサンプリング
		// 第１引数：　アップサンプリング・レート
		public void ReflectUpSampling(int up_sampling_rate = 44100)
		{
			// Raises the rate by placing each input sample at i * rate in a zeroed buffer,
			// low-pass filtering, then scaling by rate.
			if(m_Length == 0)
			{
				return;
			}
			
			if(up_sampling_rate <= m_SamplingRate)
			{
				return;
			}
			
			// The output buffer is mono with the same duration, e.g. 1.0 s at 44100 gives 44100
			// samples.
			WaveData src_wave = new WaveData(m_PlaySec, up_sampling_rate, 16, 1, 0.1f, 500.0f, 0.1f);
			
			// Output samples per input sample, e.g. 44100 / 8000 = 5.5125.
			float rate = (float)src_wave.m_SamplingRate / (float)m_SamplingRate;
			
			// カットオフ周波数を求める（ナイキスト周波数に対する比を指定）
			float f = 0.45f/rate;
			
			// The same order rule as ReflectDownSampling gives dn 170 in this example.
			float move = 0.1f/ rate;
	
	
			// フィルター次数を決定
			int dn =((int)((3.1f / move) + 0.5f)) - 1;
	
			// フィルター次数を決定
			if(dn % (2) == 1)
			{
				dn++;
			}
			
			float[] b = new float[dn + 1];
			float[] window = new float[dn + 1];
			
	
			// 窓関数作成
	
			HanningWindow(ref window, (dn + 1));
	
			// フィルター
			fir_lpf(f, dn, ref b, ref window);
	
			// Zero-stuffed input at the new rate; positions between the placed samples stay 0.
			float[] y = new float[src_wave.m_Length];
			Array.Clear(y, 0, src_wave.m_Length);
			
			for(int i = 0; i < m_Length; i++)
			{
				// Each input sample lands at the truncated position i * rate.
				y[(int)(i * rate)] = m_Data[i];
			}
								
			// The low-pass fills the gaps between the placed samples.
			for(int i = 0; i < src_wave.m_Length; i++)
			{
				for(int j = 0; j <= dn; j++)
				{
					if(((i + dn/2 - j) >= 0) && ((i + dn/2 - j) < src_wave.m_Length))
					{
						src_wave.m_Data[i] += b[j] * y[(int)(i + dn/2 - j)];
					}
				}
			}
			
			m_SamplingRate = src_wave.m_SamplingRate;
			m_Length = src_wave.m_Length;
			m_Data = src_wave.m_Data;
			
			// Zero-stuffing leaves about one sample in every rate positions, so the level is
			// raised by rate to compensate.
			ReflectGain(rate);
		}
		
		
		// ボコーダー
		public bool ReflectVocoder(ref WaveData vocoder_wave_data, int dft_size = 1024)
		{
			// Shapes vocoder_wave_data with the smoothed spectral envelope of this wave, frame by
			// frame. It changes vocoder_wave_data in place: resampled, resized, pre-emphasised.
			if(m_Length == 0)
			{
				return false;
			}
			
			// The other wave is brought to this rate first so the frames match.
			if(m_SamplingRate != vocoder_wave_data.m_SamplingRate)
			{
				vocoder_wave_data.ReflectReSamplingRate(m_SamplingRate);
			}
			
			// Then resized by repetition or truncation to exactly m_Length samples.
			if(m_Length != vocoder_wave_data.m_Length)
			{
				vocoder_wave_data.ReflectReSize(m_Length);
			}
			
			int length = m_Length;
			float[] output = new float[length];
			Array.Clear(output, 0, length);
			float[] work_wave = new float[length];
			Array.Clear(work_wave, 0, length);
			
			work_wave[0] = 0.0f;
			
			// Pre-emphasis y[i] = x[i] - 0.98 x[i-1] lifts higher frequencies of the shaped wave.
			for(int i = 1; i < length; i++)
			{	
				work_wave[i] = vocoder_wave_data.m_Data[i] - 0.98f * vocoder_wave_data.m_Data[i - 1];
			}
			
			// The emphasised samples replace the caller's data, so the argument stays changed
			// after the call.
			vocoder_wave_data.m_Data = work_wave;
			
			// PLAYER波形とボコーダ波形の、ハニング窓をかける間隔数
			float[] window = new float[dft_size];
			HanningWindow(ref window, dft_size);
			
			// サウンドデータを配列かけるサイズで分解分布する
			int n_split = (length - (dft_size / 2)) / (dft_size / 2);
			
			// Frames use 50% overlap with the same frame count rule as ReflectNoiseSuppressor;
			// dft_size must be a power of two.
			float[] tmp_dat1 = new float[dft_size];
			float[] tmp_dat2 = new float[dft_size];
			float[] tmp_dat3 = new float[dft_size];
			float[] tmp_dat4 = new float[dft_size];
	        
			float[] amp = new float[dft_size];
			float[] theata = new float[dft_size];
			
			Array.Clear(tmp_dat1, 0, dft_size);
			Array.Clear(tmp_dat2, 0, dft_size);
			Array.Clear(tmp_dat3, 0, dft_size);
			Array.Clear(tmp_dat4, 0, dft_size);
			Array.Clear(amp, 0, dft_size);
			Array.Clear(theata, 0, dft_size);
			
			// フーリエ変換間隔の詳細な区分
			// スペクトル平滑化の結合個数
			int w_size = 8;
			
			// Smoothing groups of 8 bins, e.g. 512 / 8 = 64 groups covering the lower half of a
			// 1024-point spectrum.
			int ave_split = (dft_size / 2) / w_size;
			
			int index = 0;
			float	sum = 0.0f;
			
			for(int i = 0; i < n_split; i++)
			{
				// Start of frame i, also used to read this wave below.
				index = dft_size / 2 * i;
				
				// ボコーダー
				// 音声波を処理する
				// WaveDataをハニング窓をかける
				for(int n = 0; n < dft_size; n++)
				{
					// Spectrum of the emphasised wave to be shaped.
					tmp_dat1[n] = vocoder_wave_data.m_Data[index + n] * window[n];
					tmp_dat2[n] = 0;
				}
				
				// フーリエ変換　フィルター波形
				fft(ref tmp_dat1, ref tmp_dat2, dft_size);
				
				// プレーヤ音声の変調をハニング窓をかける
				for(int n = 0; n < dft_size; n++)
				{
					// Spectrum of this wave, which supplies the envelope.
					amp[n] = m_Data[index + n] * window[n];
					theata[n] = 0;
				}
				
				// フーリエ変換
				fft(ref amp, ref theata, dft_size);
		
				// ボコーダー処理（スペクトル包含線を利用）
				// 逆正接ラジアンスで計算
				for(int n = 0; n < dft_size; n++)
				{
					// Only the magnitude is kept, and zero imaginary parts make the multiplier
					// below real.
					amp[n] = Mathf.Sqrt(amp[n] * amp[n] + theata[n] * theata[n]);
					theata[n] = 0;
				}
		
				// 周波数特性（スムージング用）
				for(int n = 0; n < ave_split; n++)
				{
					// index is reused here for the smoothing group start, so the frame start is
					// lost until it is recomputed.
					index = w_size * n;
					sum = 0.0f;
					
					for(int m = 0; m < w_size; m++)
					{
						sum += amp[index + m];
					}
					
					sum /= w_size;
					
					for(int m = 0; m < w_size; m++)
					{
						amp[index + m] = sum;
					}
				}
		
				// 直流ゼロ、左右対象
				amp[0] = 0.0f;
				// The DC bin and the Nyquist bin are zeroed.
				amp[dft_size / 2] = 0.0f;
				
				// The upper half is mirrored from the lower so the multiplier stays symmetric.
				for(int n = 1; n < dft_size / 2; n++)
				{
					amp[dft_size - n] = amp[n];
				}
				
				// 解析して合成
				for(int n = 0; n < dft_size; n++)
				{
					// Complex multiply of the shaped spectrum by amp; with theata all 0 this just
					// scales both parts by amp.
					tmp_dat3[n] = (tmp_dat1[n] * amp[n]) - (tmp_dat2[n] * theata[n]);
					tmp_dat4[n] = (tmp_dat2[n] * amp[n]) + (tmp_dat1[n] * theata[n]);
				}
				
				// Only the real part is used for overlap-add.
				ifft(ref tmp_dat3, ref tmp_dat4, dft_size);
				
				// オーバーラップ
				index = (dft_size/ 2) * i;
				
				// The frame start was recomputed just above, because the smoothing loop had
				// overwritten index.
				for(int n = 0; n < dft_size; n++)
				{
					output[index + n] += tmp_dat3[n];
				}
			}
			
			// The output replaces this wave's data; the length stays as before.
			m_Data = output;
			
			return true;
		}
		
	
		// サンプリングレートの差分補正処理をまとめたメソッド
		public void ReflectReSamplingRate(int sampling_rate)
		{
			// Picks up-sampling or down-sampling to reach sampling_rate, and does nothing when
			// they are equal or the wave is empty.
			if(m_Length == 0)
			{
				return;
			}
	
			// サンプリングレートの書正
			if(m_SamplingRate < sampling_rate)
			{
				// アップサンプリングを行う
				ReflectUpSampling(sampling_rate);
			}
			else if(m_SamplingRate > sampling_rate)
			{
				//　ダウンサンプリングを行う
				ReflectDownSampling(sampling_rate);
			}
			else
			{
				// アップサンプリングもダウンサンプリングも必要ないので何もしない
			}
		}
		
		//　指定したサイズに補正をする処理をまとめたメソッド
		// 指定したサイズに達していない場合は、繰り返しで補完を行う
		public void ReflectReSize(int size)
		{
			// Repeats the data from the start to reach size, or truncates it, e.g. a, b, c to 7
			// gives a b c a b c a.
			if(m_Length == 0)
			{
				return;
			}
	
			//　サイズの補正処理
			if(size == m_Length)
			{
				// 補正をしなくてもサイズが一緒だったら補正処理は行わない
				return;
			}
			
			// A new array is built, so callers holding the old array are unaffected.
			float[] vocoder_data = new float[size];
			Array.Clear(vocoder_data, 0, size);
			
			// サイズが違うかったら、繰り返しで補完を行う
			int n = 0;
			
			for(int i = 0; i < size; i++)
			{
				vocoder_data[i] = m_Data[n];
	
				// Wrapping the read index repeats the wave as often as needed.
				if(++n >= m_Length)
				{
					n = 0;
				}
			}
			
			// Length and duration follow the new size.
			m_Length = size;
			m_Data = vocoder_data;
	
			// プレイ時間
			m_PlaySec = (float)m_Length/(float)m_SamplingRate;
		}
		
		// 音声波の頭を切る（n要素）
		public void ReflectFrontCutOff(int size)
		{
			// Drops the first size samples; when size reaches the whole length, the wave becomes
			// empty with null data.
			if(m_Length == 0)
			{
				return;
			}
			
			if(size == 0)
			{
				return;
			}
			
			// Remaining count, e.g. cutting 100 from 1000 keeps samples 100 to 999.
			int n_size = m_Length - size;
			
			if(n_size <= 0)
			{
				// An empty wave is represented as length 0 and null data, as in MakeData.
				m_Length = 0;
				m_Data = null;
				m_PlaySec = 0.0f;
				return;
			}
			
			// Only the samples after the cut are copied into the new array.
			float[] data_tmp = new float[n_size];	
			Array.Clear(data_tmp, 0, n_size);			
			Array.Copy(m_Data, size, data_tmp, 0, n_size);//size以降の値を、n_sizeまでコピー
			
			// Length and duration follow the shorter buffer.
			m_Length = n_size;
			m_Data = data_tmp;
			
			// プレイ時間
			m_PlaySec = ((float)m_Length/(float)m_SamplingRate);
		}
		
		// 音声波の後ろを切る（n要素）
		public void ReflectBackCutOff(int size)
		{
			// Drops the last size samples, with the same empty-wave rule as ReflectFrontCutOff.
			if(m_Length == 0)
			{
				return;
			}
	
			if(size == 0)
			{
				return;
			}
			
			// Remaining count after the cut.
			int n_size = m_Length - size;
			
			if(n_size <= 0)
			{
				m_Length = 0;
				m_Data = null;
				m_PlaySec = 0.0f;
				return;
			}
			
			float[] data_tmp = new float[n_size];	
			Array.Clear(data_tmp, 0, n_size);			
			// Keeps samples 0 to n_size - 1.
			Array.Copy(m_Data, 0, data_tmp, 0, n_size);
			
			m_Length = n_size;
			m_Data = data_tmp;
			
			// プレイ時間
			m_PlaySec = ((float)m_Length/(float)m_SamplingRate);
		}
		
		// 音声波の頭を切る（n秒）
		public void ReflectFrontCutOff(float sec)
		{
			// Seconds-based form that converts to samples and calls the int overload.
			if(m_Length == 0)
			{
				return;
			}
			
			// Seconds to samples, e.g. 0.5 s at 44100 gives 22050.
			int size = (int)(m_SamplingRate * sec);
	
			ReflectFrontCutOff(size);
		}
		
		// 音声波の後ろを切る（n秒）
		public void ReflectBackCutOff(float sec)
		{
			// Seconds-based form that converts to samples and calls the int overload.
			if(m_Length == 0)
			{
				return;
			}
			
			// Same conversion as ReflectFrontCutOff(float).
			int size = (int)(m_SamplingRate * sec);
			
			ReflectBackCutOff(size);
		}
		
		// 上から上書き（波形全体）
		public void OverWriteWave(ref WaveData wave_data)
		{
			// Takes a copy of another wave's samples. It returns early when this wave is empty, so
			// it cannot fill an empty WaveData, which the float[] overload can.
			if(m_Length == 0)
			{
				return;
			}
			
			// Copies length and samples but keeps this object's rate, so m_PlaySec uses this rate.
			m_Length = wave_data.m_Length;
			m_Data = new float[wave_data.m_Length];
			
			// A copy rather than a shared reference, so later edits to either wave stay separate.
			Array.Copy(wave_data.m_Data, 0, m_Data, 0, wave_data.m_Length);
			
			// プレイ時間
			m_PlaySec = (float)m_Length/(float)m_SamplingRate;
		}
		
		// 上から上書き（波形配列）
		public void OverWriteWave(ref float[] wave_data)
		{
			// Null or empty arrays are ignored; unlike the WaveData overload this works on an
			// empty object, which MakeTrollData relies on.
			if(wave_data == null)
			{
				return;
			}
			
			if(wave_data.Length == 0)
			{
				return;
			}
			
			// Length and samples come from the array, and the duration from this object's rate.
			m_Length = wave_data.Length;
			m_Data = new float[wave_data.Length];
			
			Array.Copy(wave_data, 0, m_Data, 0, wave_data.Length);
			
			// プレイ時間
			m_PlaySec = (float)m_Length/(float)m_SamplingRate;
		}
		
		// 音声波の連結
		// 引数１：　連結する波形
		public void JoinWave(ref WaveData wave_data, int join_id)
		{
			// join_id 1 puts wave_data before this wave, 2 after it, and 0 does nothing; an empty
			// wave returns unchanged.
			if(m_Length == 0)
			{
				return;
			}
			
			// 連結無し
			if(join_id == 0)
			{
				return;
			}
			
			// The combined length of both waves.
			int length = this.m_Length + wave_data.m_Length;
			
			float[] data_tmp = new float[length];
			Array.Clear(data_tmp, 0, length);
			
			// Both copies place the two waves back to back in the new buffer.
			if(join_id == 1)
			{
				// 前に連結させる
				Array.Copy(wave_data.m_Data, 0, data_tmp, 0, wave_data.m_Length);
				// This wave's samples follow the inserted wave.
				Array.Copy(m_Data, 0, data_tmp, wave_data.m_Length, this.m_Length);
			}
			else if(join_id == 2)
			{
				// 後ろに連結させる
				Array.Copy(m_Data, 0, data_tmp, 0, this.m_Length);
				Array.Copy(wave_data.m_Data, 0, data_tmp, this.m_Length, wave_data.m_Length);
			}
			
			// Length and duration follow the joined buffer.
			m_Length = data_tmp.Length;
			m_Data = data_tmp;
	
			// プレイ時間
			m_PlaySec = (float)m_Length/(float)m_SamplingRate;
		}
	
		// ワンフレーズを繰り返して、さらに音量を抑えてフェードアウトを利かせる
		public void ReflectStammering(int stammering_num, float stammering_sec, float fade_out_rate = 10.0f)
		{
			// Prepends stammering_num copies of the opening stammering_sec seconds, each with a
			// faded tail. The wave must hold at least that many samples.
			if(m_Length == 0)
			{
				return;
			}
			
			// Phrase length in samples, e.g. 0.2 s at 44100 gives 8820.
			int size = (int)(m_SamplingRate * stammering_sec);
			
			if(size == 0)
			{
				return;
			}
			
			// The copied phrase is faded, not the original samples.
			float[] data_tmp = new float[size];
			
			// ワンフレーズ分の採取
			Array.Copy(m_Data, 0, data_tmp, 0, size);
			
			// ワンフレーズ分のフェードアウト
			int n2 = (int)(m_SamplingRate * stammering_sec/fade_out_rate);
			
			// Fade length is the phrase divided by fade_out_rate, e.g. 8820 / 10 = 882 samples.
			for(int i = 0; i < n2; i++)
			{
				// Counted back from the phrase end, so its last sample becomes 0.
				data_tmp[(size - i) - 1] *= (float)i/(float)n2;
			}
			
			// ワンフレーズ分の繰り返し作成する波形
			float[] stammering_tmp = new float[m_Length + stammering_num * size];
			
			// Copies laid back to back before the original.
			for(int i = 0; i < stammering_num; i++)
			{
				Array.Copy(data_tmp, 0, stammering_tmp, i * size, size);
			}
			
			// もともとの音声波に連結する
			Array.Copy(m_Data, 0, stammering_tmp, stammering_num * size, m_Length);
			
			// Total length is m_Length + stammering_num * size.
			m_Length = stammering_tmp.Length;
			m_Data = stammering_tmp;
	
			// プレイ時間
			m_PlaySec = (float)m_Length/(float)m_SamplingRate;
		}
		
		// トロール再生を作る
		public void ReflectTroll(int troll_num, float troll_start_time, float troll_gain, float decay)
		{
			// Adds troll_num - 1 delayed copies of the wave, each troll_start_time later than the
			// previous one, at half the current gain, which falls by decay after each copy.
			if(m_Length == 0)
			{
				return;
			}
			
			// A count of 0 does nothing.
			if(troll_num == 0)
			{
				return;
			}
			
			// 外挿箇所の決定
			int tmp_time = (int)(m_SamplingRate * troll_start_time);
			
			// 追加する情報格納バッファ
			int length = m_Length + troll_num * tmp_time;
			// Room for the original plus troll_num offsets, which is one offset more than the last
			// copy needs.
			float[] tmp_data = new float[length];
			Array.Clear(tmp_data, 0, length);
			
			// もともとの波形情報
			Array.Copy(m_Data, 0, tmp_data, 0, m_Length);
	
			// 追加する波形情報を加算する
			for(int i = 1; i < troll_num; i++)
			{
				// Copy i starts at i * offset, e.g. offsets of 0.5 s give copies at 0.5 s and 1.0
				// s for troll_num 3.
				for(int n = 0; n < m_Length; n++)
				{
					// Copy gain is half the current troll_gain, e.g. gain 1 and decay 0.2 give 0.5
					// and then 0.4.
					tmp_data[i * tmp_time + n] += m_Data[n] * troll_gain / 2.0f;
				}
				
				// 減衰分を差し引いて引き続き波形情報を加算する
				troll_gain -= decay;
				
				// The gain is not allowed below 0, so later copies fall silent instead of
				// inverting.
				if(troll_gain < 0.0f)
				{
					troll_gain = 0.0f;
				}
			}
			
			// Length and duration follow the longer buffer.
			m_Length = tmp_data.Length;
			m_Data = tmp_data;
	
			// プレイ時間
			m_PlaySec = (float)m_Length/(float)m_SamplingRate;
		}
	
		// 編集プロセスデータ配列
		public void MakeTrollData(int troll_num)
		{
			// サウンドデータコピー
			m_Troll = new WaveData[troll_num];
			
			// Each slot gets its own copy of the current samples, through the array overload since
			// the new slots are empty.
			for(int i = 0; i < troll_num; i++)
			{
				// Slots use the current rate and are mono.
				m_Troll[i] = new WaveData(0.0f, m_SamplingRate, 16, 1, 0.1f, 500.0f, 0.1f);
				m_Troll[i].OverWriteWave(ref this.m_Data);
			}
			
			// Index 1 means slot 0 is the stored copy of the live data.
			m_TrollIndex = 1;
		}
	
		// 編集メモリ配列データを切り替える
		public void SetProcessTrollData(int troll_index)
		{
			// Switches which 1-based slot is loaded in m_Data: ignores indices of 0 or less, the
			// current index, missing slots and indices past the end.
			if(troll_index <= 0)
			{
				return;
			}
			
			// Re-selecting the current slot would overwrite its copy with itself, so it returns.
			if(m_TrollIndex == troll_index)
			{
				return;
			}
			
			if(m_Troll == null)
			{
				return;
			}
			
			// The check is on the 0-based slot position.
			if((troll_index - 1) >= m_Troll.Length)
			{
				return;
			}
			
			// data_tmp holds the requested copy's array, which OverWriteWave then copies back in.
			float[] data_tmp = m_Troll[troll_index - 1].m_Data;
			
			// 現在編集中の本データを編集メモリに格納する
			m_Troll[m_TrollIndex - 1].OverWriteWave(ref this.m_Data);
			
			// 編集対象データを編集中の本データに格納する
			OverWriteWave(ref data_tmp);
	
			// From now on edits in m_Data belong to this slot and are saved back on the next
			// switch.
			m_TrollIndex = troll_index;
		}
	
		// トロール再生を合成する
		public void SynthesizeTrollData(float troll_start_time, float troll_gain, float decay)
		{
			// 編集中対象波形が無い
			if(m_Length == 0)
			{
				// Mixes all troll slots into the live data, slot i shifted by i *
				// troll_start_time, then discards the slots.
				return;
			}
			
			if(m_Troll == null)
			{
				return;
			}
			
			// トロールデータ存在チェック
			int num = m_Troll.Length;
			
			// An allocated but empty slot array is treated like no slots.
			if(num == 0)
			{
				return;
			}
			
			// トロールデータが0以上
			// 表示をすることに、励磁メモリに切り替える
			SetProcessTrollData(1);
			
			// 外挿箇所の決定
			int tmp_time = (int)(m_SamplingRate * troll_start_time);
			
			// 追加する情報格納バッファ
			int tmp_max_size = 0;
			
			// Output length is the largest of slot i's length plus i offsets.
			for(int i = 0; i < num; i++)
			{
				// Slots can differ in length after separate edits, so each end point is checked.
				if(tmp_max_size <= (m_Troll[i].m_Length + i * tmp_time))
				{
					tmp_max_size = m_Troll[i].m_Length + i * tmp_time;
				}
			}
			
			// 合成音声波
			float[] tmp_data = new float[tmp_max_size];
			// The mix starts from silence.
			Array.Clear(tmp_data, 0, tmp_max_size);
			
			// もともとの波形情報
			Array.Copy(m_Troll[0].m_Data, 0, tmp_data, 0, m_Troll[0].m_Length);
	
			// 追加する波形情報を加算する
			for(int i = 1; i < num; i++)
			{
				// Slot i is added at i * offset, at troll_gain, which falls by decay for each
				// later slot; unlike ReflectTroll there is no halving.
				for(int n = 0; n < m_Troll[i].m_Length; n++)
				{
					// In this mix slot 0 keeps full gain, slot 1 gets troll_gain, slot 2 gets
					// troll_gain - decay, and so on.
					tmp_data[i * tmp_time + n] += (m_Troll[i].m_Data[n] * troll_gain);
				}
				
				// 減衰分を差し引いて引き続き波形情報を加算する
				troll_gain -= decay;
				
				if(troll_gain < 0.0f)
				{
					troll_gain = 0.0f;
				}
			}
			
			// Slots are released after mixing, and the index returns to its default.
			m_Troll = null;
			m_TrollIndex = 1;
			
			// Length and duration follow the mixed buffer.
			m_Length = tmp_data.Length;
			m_Data = tmp_data;
	
			// プレイ時間
			m_PlaySec = (float)m_Length/(float)m_SamplingRate;
		}
	
		// 音声波形の音圧最大値を取得
		// 引数 rate：最大化した際の音圧レート（ 1.0こえは音が割れる）
		public void ReflectMaximizer(float rate = 0.5f)
		{
			// Scales so the largest absolute sample equals rate, e.g. a peak of 0.25 with rate 0.5
			// doubles every sample.
			float sample_max = 0.0f;
			
			for(int i = 0; i < m_Length; i++)
			{
				if(sample_max < Mathf.Abs(m_Data[i]))
				{
					sample_max = Mathf.Abs(m_Data[i]);
				}
			}
			
			// An all-zero or empty wave is left unchanged.
			if(sample_max > 0.0f)
			{
				// The reciprocal of the peak times rate is the factor for every sample.
				sample_max = 1.0f / sample_max;
				
				sample_max *= rate;
				
				for(int i = 0; i < m_Length; i++)
				{
					m_Data[i] *= sample_max;
				}
			}
		}
	
	
		// FFTチェック
		// 音声波ファイルを直接読み込んでスペクトル解析を行う
		// 読み込みつデータは100msあたり
		public void CheckFFT(int dft_size = 1024)
		{
			// Reads the first dft_size samples, so the wave must hold at least that many, and
			// dft_size must be a power of two.
			float[] wave_r = new float[dft_size];
			float[] wave_i = new float[dft_size];
			
			for(int i = 0; i < dft_size; i++)
			{
				wave_r[i] = m_Data[i];
				wave_i[i] = 0;
			}
			
			// The transform works on the local arrays only; m_Data is not changed.
			fft(ref wave_r, ref wave_i, dft_size);
		}
	
		// FFTチェック
		// 音声波ファイルを直接読み込んでスペクトル解析を行う
		// 読み込みつデータは100msあたり
		public void CheckFFTdB(ref float dB_now, ref float dB_min, ref float dB_max, int dft_size, float sex_border_frequency, float enable_db, ref long male_num, ref long female_num)
		{
			// Turns the first dft_size samples into per-bin levels. It updates dB_now, dB_min and
			// dB_max and counts loud bins on either side of a border frequency. The counters and
			// extremes accumulate, so callers reset dB_now each frame as CheckRecord does.
			float[] wave_r = new float[dft_size];
			float[] wave_i = new float[dft_size];
			
			for(int i = 0; i < dft_size; i++)
			{
				wave_r[i] = m_Data[i];
				wave_i[i] = 0;
			}
			
			// Transformed in place in local arrays; m_Data is unchanged.
			fft(ref wave_r, ref wave_i, dft_size);
	
			// 周波数
			float	tmp_f = (float)m_SamplingRate / (float)dft_size;
			
			// Bin width is rate / dft_size, e.g. 44100 / 1024 is about 43.07 Hz, so an 800 Hz
			// border falls in bin 18.
			int sex_border_position = (int)(sex_border_frequency / tmp_f);
			
			// log2 of the size, e.g. 10 for 1024, computed with floats.
			float fft_size_check = Mathf.Log((float)dft_size) / Mathf.Log(2);
			// Reference value 2^(log2(size) - 1), i.e. size / 2, e.g. 512.
			float sa = Mathf.Pow(2.0f,fft_size_check-1);
			for(int i = 0; i < dft_size/2; i++)
			{
				// Level of bin i from the magnitude of its imaginary part relative to size / 2, in
				// decibels; only the lower half of the spectrum is scanned.
				float db = 20.0f * Mathf.Log10(Mathf.Abs(wave_i[i])/sa);
				
				// Zero, NaN or very small values fall to the -120 dB floor.
				if(float.IsNaN(db) || float.IsInfinity(db) || (db < -120.0f))
				{
					db = -120.0f;
				}
				
				// Anything above the reference is capped at 0 dB.
				if(db > 0.0f)
				{
					db = 0.0f;
				}
				
				// dB_now keeps the loudest bin of this call.
				if(dB_now < db)
				{
					dB_now = db;
				}
				
				// dB_min and dB_max keep running extremes across calls.
				if(dB_min > db)
				{
					dB_min = db;
				}
		
				if(dB_max < db)
				{
					dB_max = db;
				}
				
				// Only bins at or above enable_db are counted; bins past the border bin count as
				// female and the rest as male.
				if(db >= enable_db)
				{
					if(i > sex_border_position)
					{
						female_num++;
					}
					else
					{
						male_num++;
					}
				}
			}
		}
	
		// ボーカルをちょっと消して、元音をぼやけさせる
		public void VocalCanceller()
		{
			// Subtracts right from left, which cancels anything identical in both channels and
			// leaves a mono result; only stereo data is processed.
			if(m_Channel != 2)
			{
				return;
			}
			
			// Frame count for interleaved stereo.
			int size = m_Length / m_Channel;
			
			if(size == 0)
			{
				return;
			}
			
			float[] src = new float[size];
			Array.Clear(src, 0, size);
			
			for(int n = 0; n < size; n++)
			{
				// Equal centre content in both channels gives 0 here.
				src[n] = m_Data[n *2] - m_Data[n *2 + 1];
			}
			
			// The result is mono with half as many samples; m_PlaySec is not recomputed.
			m_Channel = 1;
			m_Length = size;
			m_Data = src;
		}
	
	
		// マイク接続認識
		public int CheckMicrophone()
		{
			// Counts devices and stores device 0's capability range, with 0 and 0 becoming 44100,
			// and returns the device count.
			int num = 0;
			m_EnableMicrophone = false;
			
			// m_MicrophoneNum records the count even when it is 0.
			num = Microphone.devices.Length;
			m_MicrophoneNum = num;
			
			m_MicFreqMin = 0;
			m_MicFreqMax = 0;
			
			int[] tmp_m_FreqMin = null;
			int[] tmp_m_FreqMax = null;
			
			// Without devices the frequencies stay 0 and the microphone stays disabled, so
			// StartRecord will refuse.
			if(num > 0)
			{
				tmp_m_FreqMin = new int[num];
				tmp_m_FreqMax = new int[num];
				
				// 存在するマイク機器の周波数取得
				for(int i = 0; i < num; i++)
				{
					// Every device is queried, but only index 0 is kept below.
					Microphone.GetDeviceCaps(Microphone.devices[i], out tmp_m_FreqMin[i], out tmp_m_FreqMax[i]);
				}
				
				// 一つ目のマイクの周波数を格納する
				m_MicFreqMin = tmp_m_FreqMin[0];
				m_MicFreqMax = tmp_m_FreqMax[0];
				
				// ビルトインマイク対応処理
				if(m_MicFreqMin == 0 && m_MicFreqMax == 0)
				{
					// Same rule as SoundManager.Start: Unity reports 0 and 0 for a device that
					// accepts any rate.
					m_MicFreqMax = 44100;
				}
				
				// マイクの使用許可フラグを有効にする
				m_EnableMicrophone = true;
			}
			
			// Returns the device count, not the enabled flag.
			return num;
		}
	
		// 録音開始する
		// 引数：録音周波数
		// 引数：録音時間
		// 引数：ループ再生の有効・無効
		public bool StartRecord(int rec_frequency = 44100, int rec_sec = 1, bool enable_rec_loop = true)
		{
			// マイクの接続がされていない場合は録音しない
			if(m_EnableMicrophone == false || Microphone.IsRecording(null) == true)
			{
				// Refuses when no microphone was found or the default device is already recording,
				// so callers end an existing capture first, as PlayWaveControl does.
				return false;
			}
			
			// 録音を開始する
			m_RecClip = Microphone.Start(null, enable_rec_loop, rec_sec, rec_frequency);
	
			// The clip from Microphone.Start on the default device is a looping ring buffer of
			// rec_sec seconds; GetPosition wraps to the start each lap, which CheckRecord tracks.
			// All capture state is reset here so each recording starts clean.
			m_IsRecording = true;
			m_RecTime = 0.0f;
			
			m_dBNow = -120.0f;
			// The minimum starts at 0 so it can only fall, and the maximum at -120 so it can only
			// rise.
			m_dBMin = 0.0f;
			m_dBMax = -120.0f;
			
			// AUTOREQ 録音中かどうか
			m_IsAutoRecording = false;
			
			// AUTOREQ 終了したかどうか
			m_DoneAutoRecording = false;
			
			// AUTOREQ 喋りだしの時間
			m_AutoRecStartTime = 0.0f;
			
			// AUTOREQ 喋り終わりの時間
			m_AutoRecEndTime = 0.0f;
			
			// AUTOREQ 録音時間
			m_AutoRecTime = 0.0f;
			
			// AUTOREQ 録音データ
			m_AutoRecData = null;
			
			// AUTOREQ 録音選抜ポイント
			m_AutoRecPos = 0;
			m_AutoRecPosMax = 0;
			
			// AUTOREQ 録音時間
			m_RecSec = rec_sec;
			
			// AUTOREQ 録音選抜ポイント
			m_RecPosBack = 0;
			m_RecPos = 0;
			m_RecDataIndex = 0;
			
			// AUTOREQ 録音データ配列
			m_RecData = new float[2][];
			// Two slots: the current lap of the looping clip and the previous one.
			m_RecData[0] = null;
			m_RecData[1] = null;
			
			// AUTOREQ チェック用
			m_CheckFFT = new WaveData(0.0f, m_MicFreqMax, 16, 1, 0.1f, 500.0f, 0.1f);
			// Analysis buffer of 1024 samples at the microphone rate; CheckRecord copies the
			// newest samples into it each frame.
			m_CheckFFT.MakeData(1024);
			
			// AUTOREQ リプレイ用
			m_AutoRec = null;
			
			// AUTOREQ トロール用
			m_Troll = null;
			
			// AUTOREQ 録音開始直前の録音データ配列
			m_ReserveAutoRecData = null;
			m_ReserveAutoRecPos = 0;
			
			// AUTOREQ 女性かどうか
			m_IsFeMale = false;
			
			// AUTOREQ 男性・女性の度合い
			m_MaleNum = 0;
			m_FeMaleNum = 0;
			
			// AUTOREQ 音声区間検出
			m_EnableAutoRecStartdB = -48.0f;
			m_EnableAutoRecEnddB = -48.0f;
			// Recording starts a capture after 0.2 s of loud frames, replacing the constructor's
			// 0.1 s.
			m_EnableAutoRecStartTime = 0.2f;
			m_EnableAutoRecEndTime = 1.0f;
			
			// AUTOREQ リアクション検出
			m_EnableReactiondB = -120.0f;
			m_EnableReactionStartTime = 0.0f;
			m_IsNoReactionPlay = false;
			m_NoReactionWaveFileName = null;
			m_NoReactionGain = 1.0f;
			m_ReactionTime = 0.0f;
			
			// AUTOREQ 分割数
			m_WordSplitNum = 0;
			m_WordSplitMax = 0;
			
			// AUTOREQ 無音検出
			m_EnableSilencedB = -50.0f;
			m_EnableSilenceStartTime = 0.3f;
			m_IsWordReplace = false;
			m_SilenceTime = 0.0f;
			m_WordSplitTime = null;
			m_WordSoundLessStartTime = null;
			m_WordSoundLessEndTime = null;
			
			// AUTOREQ 録音開始直前の録音時間
			m_ReserveAutoRecTime = 0.5f;
			
			// AUTOREQ 録音時の利得
			m_AutoRecGain = 3.0f;
            m_AutoRecFadeInTime = 1.0f;
            // 1.5 seconds with the 1.0 s end time set just above.
            m_AutoRecFadeOutTime = 1.0f + m_EnableAutoRecEndTime / 2;
            m_AutoRecPlayStartTime = 1.0f;
			
			// AUTOREQ 録音時のトロール制御
			m_TrollStartTime = 0.0f;
			
			// True once recording has started and all capture state has been reset.
			return true;
		}
		
		private void AutoRecording()
		{
			if(m_AutoRecData == null)
			{
				// The first call with data seeds a one-sample buffer of silence and remembers the
				// position, so later calls append only newer samples.
				if(m_RecPos > 0)
				{
					m_AutoRecData = new float[1];
					m_AutoRecData[0] = 0.0f;
					m_AutoRecPos = m_RecPos;
				}
			}
			else
			{
				float[] tmp_dat = null;
				
				// Samples recorded since the last append, by clip position.
				int n = m_RecPos - m_AutoRecPos;
				
				// A negative difference means the clip wrapped, so the samples from the clip start
				// to the new position are read.
				if(n < 0)
				{
					if(m_RecPos > 0)
					{
						tmp_dat = new float[m_RecPos];
						m_RecClip.GetData(tmp_dat, 0);
						m_AutoRecPos = m_RecPos;
					}
				}
				else if(n > 0)
				{
					// n - 1 samples starting at m_AutoRecPos - 1, e.g. old position 1000 and new
					// 1735 read 734 samples starting at 999.
					tmp_dat = new float[n - 1];
					m_RecClip.GetData(tmp_dat, m_RecPos - n - 1);
					m_AutoRecPos = m_RecPos;
				}
				
				// 合成処理
				if(tmp_dat != null)
				{
					// Each append grows the buffer by copying, so the cost grows with capture
					// length.
					int tmp_data_size = m_AutoRecData.Length;
					Array.Resize(ref m_AutoRecData, m_AutoRecData.Length + tmp_dat.Length);
					Array.Copy(tmp_dat, 0, m_AutoRecData, tmp_data_size, tmp_dat.Length);
				}
			}
		}
		
		// AUTOREQ 録音開始直前の録音
		private void ReserveAutoRecording()
		{
			// Keeps a rolling buffer of the most recent m_ReserveAutoRecTime seconds while waiting
			// for speech, so the captured voice can start slightly before detection.
			if(m_ReserveAutoRecData == null)
			{
				if(m_RecPos > 0)
				{
					m_ReserveAutoRecData = new float[1];
					m_ReserveAutoRecData[0] = 0.0f;
					// Seeded the same way as AutoRecording's buffer.
					m_ReserveAutoRecPos = m_RecPos;
				}
			}
			else
			{
				float[] tmp_dat = null;
				
				// Same wrap and append rule as AutoRecording.
				int n = m_RecPos - m_ReserveAutoRecPos;
				
				if(n < 0)
				{
					if(m_RecPos > 0)
					{
						tmp_dat = new float[m_RecPos];
						m_RecClip.GetData(tmp_dat, 0);
						m_ReserveAutoRecPos = m_RecPos;
					}
				}
				else if(n > 0)
				{
					tmp_dat = new float[n - 1];
					m_RecClip.GetData(tmp_dat, m_RecPos - n - 1);
					m_ReserveAutoRecPos = m_RecPos;
				}
				
				// 合成処理
				if(tmp_dat != null)
				{
					int tmp_data_size = m_ReserveAutoRecData.Length;
					Array.Resize(ref m_ReserveAutoRecData, m_ReserveAutoRecData.Length + tmp_dat.Length);
					Array.Copy(tmp_dat, 0, m_ReserveAutoRecData, tmp_data_size, tmp_dat.Length);
				}
				
				// Cap in samples from m_SamplingRate, e.g. 0.5 * 44100 = 22050.
				int split_max_data = (int)(m_SamplingRate * m_ReserveAutoRecTime);
				
				if(m_ReserveAutoRecData.Length > split_max_data)
				{
					float[] tmp_cut_out = new float[split_max_data];
					// Only the newest samples are kept, taken from the end of the buffer.
					Array.Copy(m_ReserveAutoRecData, m_ReserveAutoRecData.Length - split_max_data, tmp_cut_out, 0, split_max_data);
					
					m_ReserveAutoRecData = tmp_cut_out;
				}
			}
		}
		
		// AUTOREQ チェック
		public void CheckRecord()
		{
			// マイクの接続がされていない場合は録音しない
			if(m_EnableMicrophone == false)
			{
				// Without a microphone every capture flag is cleared on each frame, so
				// IsRecWaveControl and the auto-record flags report idle.
				m_IsRecording = false;
				m_RecTime = 0.0f;
				
				// AUTOREQ 録音中かどうか
				m_IsAutoRecording = false;
				
				// AUTOREQ 終了したかどうか
				m_DoneAutoRecording = false;
				
				// AUTOREQ 終了したかどうか
				m_EndRecording = 0;
				
				// AUTOREQ 喋りだしの時間
				m_AutoRecStartTime = 0.0f;
				
				// AUTOREQ 喋り終わりの時間
				m_AutoRecEndTime = 0.0f;
			}
			else
			{
				//  録音音量と録音音声波の取得等
				m_RecPosBack = m_RecPos;
				
				// Current write position of the default device in the looping clip.
				m_RecPos = Microphone.GetPosition(null);
				
				// A smaller position than last frame means the clip wrapped to a new lap.
				if(m_RecPos < m_RecPosBack)
				{
					// Switches slots so the previous lap stays available for the analysis window.
					m_RecDataIndex ^= 1;
					// The new current slot starts empty.
					m_RecData[m_RecDataIndex] = null;
				}
				
				// Analysis only runs once the current lap has data.
				if(m_RecPos > 0)
				{
					int check_data_size;
					int check_data_pos;
					
					// The whole lap so far is copied from the clip every frame.
					m_RecData[m_RecDataIndex] = new float[m_RecPos];
					
					m_RecClip.GetData(m_RecData[m_RecDataIndex], 0);
					
					// The analysis window is the newest 1024 samples.
					check_data_size = 1024;
					
					check_data_pos = m_RecPos - check_data_size;
					
					// Early in a lap, fewer than 1024 new samples exist, so the front of the
					// window comes from the end of the previous lap.
					if(check_data_pos < 0)
					{
						check_data_pos = 0;
						check_data_size = m_RecPos;
						
						if(m_RecData[m_RecDataIndex ^ 1] != null)
						{
							// e.g. position 300 takes 724 samples from the end of the previous
							// lap, then 300 from the current one.
							int copy_size_offset = 1024 - m_RecPos;
							int copy_size_offset_pos = m_RecData[m_RecDataIndex ^ 1].Length - copy_size_offset;
							
							// A previous lap shorter than needed is used whole from its start.
							if(copy_size_offset_pos < 0)
							{
								copy_size_offset = m_RecData[m_RecDataIndex ^ 1].Length;
								copy_size_offset_pos = 0;
							}
							
							// The previous lap's tail goes first, then the current samples after
							// it.
							Array.Copy(m_RecData[m_RecDataIndex ^ 1], copy_size_offset_pos, m_CheckFFT.m_Data, 0, copy_size_offset);
							Array.Copy(m_RecData[m_RecDataIndex], check_data_pos, m_CheckFFT.m_Data, copy_size_offset, check_data_size);
							
							check_data_size += copy_size_offset;
						}
						else
						{
							// Without a previous lap only the current samples are used, and the
							// rest is zero-filled below.
							Array.Copy(m_RecData[m_RecDataIndex], check_data_pos, m_CheckFFT.m_Data, 0, check_data_size);
						}
						
						// The unused end of the window is zeroed so stale samples from earlier
						// frames do not count.
						Array.Clear(m_CheckFFT.m_Data, check_data_size, 1024 - check_data_size);
					}
					else
					{
						// Normal case: the last 1024 samples of the current lap.
						Array.Copy(m_RecData[m_RecDataIndex], check_data_pos, m_CheckFFT.m_Data, 0, 1024);
					}
					
					//今の録音音量を取得する
					m_CheckFFT.IIR_LPF(1600.0f, 1.0f/Mathf.Sqrt(2.0f));
					// The preceding 1600 Hz low-pass and this 500 Hz high-pass, both with Q
					// 1/sqrt(2), keep roughly the voice band before the level is measured.
					m_CheckFFT.IIR_HPF(500.0f, 1.0f/Mathf.Sqrt(2.0f));
					
					// Reset so m_dBNow holds only this frame's loudest bin.
					m_dBNow = -120.0f;
					// 1024-point analysis with an 800 Hz border; bins at or above the start level
					// feed the gender counters.
					m_CheckFFT.CheckFFTdB(ref m_dBNow, ref m_dBMin, ref m_dBMax, 1024, 800.0f, m_EnableAutoRecStartdB, ref m_MaleNum, ref m_FeMaleNum);
					
					// AUTOREQ 録音中かどうか？
					if(m_IsAutoRecording == false)
					{
						// AUTOREQ 終了したかどうか？
						if(m_DoneAutoRecording == false)
						{
							// 音量を検出して録音データに保存するかどうか
							if(m_dBNow >= m_EnableAutoRecStartdB)
							{
								// 喋り出し以前の音声波出力を溜め込む
								m_AutoRecStartTime += Time.deltaTime;
								// Each loud frame adds its frame time and appends samples, so
								// loudness must hold continuously for m_EnableAutoRecStartTime
								// before a capture begins.
								AutoRecording();
							}
							else
							{
								// One quiet frame discards the collected onset and restarts the
								// timer. ReserveAutoRecording still runs on every waiting frame,
								// keeping the last half second before onset.
								m_AutoRecStartTime = 0.0f;
								m_AutoRecData = null;
								m_AutoRecPos = 0;
							}
							
							// ブレスカ抜き録音への対応
							// 指定した時刻を喋りだし時間としてみなし、録音データ配列をリセットする
							if(SceneManager.IsEchoSearchMode())
							{
								// While SceneManager.IsEchoSearchMode() is true the timer and
								// buffer are cleared every frame, so a capture cannot begin unless
								// m_EnableAutoRecStartTime is 0 or less.
								m_AutoRecStartTime = 0.0f;
								m_AutoRecData = null;
								m_AutoRecPos = 0;
							}
							
							// 一定の時間が経過したら、喋りだしとして検出する
							if(m_AutoRecStartTime >= m_EnableAutoRecStartTime)
							{
								// Speech detected, e.g. 0.2 s of frames at or above -48 dB.
								// m_AutoRecData is kept, so the capture includes the onset frames.
								m_AutoRecTime = 0.0f;
								m_IsAutoRecording = true;
								m_DoneAutoRecording = false;
								m_EndRecording = 0;
								m_AutoRecStartTime = 0.0f;
								m_AutoRecEndTime = 0.0f;
							}
							
							// AUTOREQ 録音開始直前の録音
							ReserveAutoRecording();
						}
					}
					else
					{
						// 分割が有効で、音が無いときは分割時刻をセットする
						if(m_WordSplitMax > 1 && (m_WordSplitMax - 1 > m_WordSplitNum))
						{
							// 規定のディレシベル以下？
							if(m_dBNow < m_EnableSilencedB)
							{
								// Split detection runs while fewer than m_WordSplitMax - 1 split
								// points exist; quiet frames below m_EnableSilencedB extend the
								// silence timer.
								m_SilenceTime += Time.deltaTime;
							}
							else
							{
								// When sound returns after enough silence, a split point is
								// recorded.
								if(m_SilenceTime >= m_EnableSilenceStartTime)
								{
									if(m_WordSplitTime != null)
									{
										// The split time is the middle of the silence, e.g.
										// capture time 2.0 s with 0.4 s of silence gives 1.8 s.
										m_WordSplitTime[m_WordSplitNum++] = m_AutoRecTime - (m_SilenceTime / 2);
									}
								}
								
								// Any louder frame ends the silence run, whether or not it was
								// long enough.
								m_SilenceTime = 0.0f;
							}
						}
						
						// リアクションこぴー
						if(m_IsNoReactionPlay == true)
						{
							// ゼロ未満
							if(m_EnableReactiondB < 0.0f)
							{
								// デシベルが規定未満
								if(m_dBNow >= m_EnableReactiondB)
								{
									// A negative threshold counts time while the level is at or
									// above it, so sound counts as a reaction.
									m_ReactionTime += Time.deltaTime;
								}
								else
								{
									// The reaction time must be continuous; one failing frame
									// resets it.
									m_ReactionTime = 0.0f;
								}
							}
							else if(m_EnableReactiondB > 0.0f)
							{
								// デシベルが規定以上
								if(m_dBNow <= -m_EnableReactiondB)
								{
									// A positive threshold counts time while the level is at or
									// below its negative, so silence counts as a reaction.
									m_ReactionTime += Time.deltaTime;
								}
								else
								{
									m_ReactionTime = 0.0f;
								}
							}
							
							// With the default start time of 0 this is true at once, including
							// when the threshold is exactly 0 and neither branch ran.
							if(m_ReactionTime >= m_EnableReactionStartTime)
							{
								// Once a reaction is seen, the fallback file will not replace the
								// capture.
								m_IsNoReactionPlay = false;
							}
						}
						
						// 規定のディレシベル以下？
						if(m_dBNow < m_EnableAutoRecEnddB)
						{
							// Quiet frames build the end timer, and loud ones reset it.
							m_AutoRecEndTime += Time.deltaTime;
						}
						else
						{
							m_AutoRecEndTime = 0.0f;
						}
						
						// 録音終了チェック
						bool isAutoEnd = false;
						
						// Ends after m_EnableAutoRecEndTime seconds of continuous quiet, 1.0 s by
						// default.
						if(m_AutoRecEndTime >= m_EnableAutoRecEndTime)
						{
							isAutoEnd = true;
						}
						
						// Or once the buffer reaches the optional size cap.
						if(m_AutoRecPosMax > 0 && m_AutoRecData != null && m_AutoRecData.Length >= m_AutoRecPosMax)
						{
							isAutoEnd = true;
						}
						
						// 統合して録音終了かどうかをチェック
						if(m_EndRecording == 3)
						{
							// AUTOREQ 録音終了処理
							Microphone.End(null);
			
							// Finishing runs on the frame after m_EndRecording reaches 3, i.e.
							// after the end condition has held on three frames; those frames
							// append no samples. Microphone.End stops the looping clip.
							m_AutoRecTime = 0.0f;
							m_IsAutoRecording = false;
							m_AutoRecStartTime = 0.0f;
							m_AutoRecEndTime = 0.0f;
			
							if(m_AutoRecData != null)
							{
								if(m_AutoRecData.Length > 0)
								{
									// AUTOREQ 
									m_DoneAutoRecording = true;
									
									// 音声波をコンテナに入力する
									int rate_offset = (int)(m_MicFreqMax * m_EnableAutoRecEndTime/2);
									
									// Only a non-empty capture produces parts and sets
									// m_DoneAutoRecording, which CheckRecPlay waits for.
									if(m_AutoRecEndTime < m_EnableAutoRecEndTime/2)
									{
										rate_offset = (int)(m_MicFreqMax * m_AutoRecEndTime/2);
									}
									
									// One part more than the number of split points.
									int split_num = m_WordSplitNum + 1;
									
									// Each part is a separate WaveData at the microphone rate.
									m_AutoRec = new WaveData[split_num];
									
									for(int i = 0; i < split_num; i++)
									{
										m_AutoRec[i] = new WaveData(0.0f, m_MicFreqMax, 16, 1, 0.1f, 500.0f, 0.1f);
									}
									
									// Stays null unless at least two parts are built.
									int[] replace = null;
									
									// リプレイ用の処理
									if(split_num == 1)
									{
										// A single part gets the pre-onset reserve prepended to
										// the capture.
										if(m_ReserveAutoRecData != null && m_ReserveAutoRecData.Length > 0)
										{
											// e.g. 22050 reserve samples plus a 66150-sample
											// capture give 88200, 2 s at 44100.
											m_AutoRec[0].MakeData(m_ReserveAutoRecData.Length + (m_AutoRecData.Length - rate_offset));
											
											Array.Copy(m_ReserveAutoRecData, m_AutoRec[0].m_Data, m_ReserveAutoRecData.Length);
											Array.Copy(m_AutoRecData, 0, m_AutoRec[0].m_Data, m_ReserveAutoRecData.Length, m_AutoRecData.Length - rate_offset);
										}
										else
										{
											// Without a reserve, the part is the capture alone.
											m_AutoRec[0].MakeData(m_AutoRecData.Length - rate_offset);
											Array.Copy(m_AutoRecData, m_AutoRec[0].m_Data, m_AutoRecData.Length - rate_offset);
										}
									}
									else
									{
										// Several parts: each covers [front, back) in the capture;
										// the last ends at the capture end, and the others end at
										// their split time times m_SamplingRate.
										int front = 0;
										int back = 0;
										int num = 0;
										
										for(int i = 0; i < split_num; i++)
										{
											// Each part starts where the previous one ended.
											front = back;
											
											if(i == (split_num - 1))
											{
												// The final part runs to the end of the capture.
												back = m_AutoRecData.Length - rate_offset;
												
												// An empty or negative final span stops the loop, so
												// num counts only the parts actually filled.
												if(back <= front)
												{
													break;
												}
											}
											else
											{
												// Split seconds become sample positions.
												back = (int)(m_SamplingRate * m_WordSplitTime[i]);
											}
											
											// Only the first part gets the reserve prepended.
											if(i == 0 && m_ReserveAutoRecData != null && m_ReserveAutoRecData.Length > 0)
											{
												m_AutoRec[i].MakeData(m_ReserveAutoRecData.Length + (back - front));
			
												Array.Copy(m_ReserveAutoRecData, m_AutoRec[i].m_Data, m_ReserveAutoRecData.Length);
												Array.Copy(m_AutoRecData, front, m_AutoRec[i].m_Data, m_ReserveAutoRecData.Length, back - front);
											}
											else
											{
												// Later parts are plain slices of the capture.
												m_AutoRec[i].MakeData((back - front));
												Array.Copy(m_AutoRecData, front, m_AutoRec[i].m_Data, 0, back - front);
											}
											
											// num ends as the count of filled parts, which can be
											// one less than split_num.
											num++;
										}
										
										
										// 最低2つ以上招待があるかどうか
										if(num > 1)
										{
											// Builds a random order for the filled parts in
											// replace, where -1 marks a free position.
											replace = new int[num];
											
											for(int i = 0; i < num; i++)
											{
												replace[i] = -1;
											}
											
											// Part 0 goes to a position drawn by
											// MathManager.Rand(1, num - 1).
											int rand = MathManager.Rand(1, num - 1);
											replace[rand] = 0;
											
											for(int i = 1; i < num; i++)
											{
												// Each remaining part goes to a random position if
												// it is free.
												rand = MathManager.Rand(0, num - 1);
												
												if(replace[rand] == -1)
												{
													replace[rand] = i;
												}
												else
												{
													// Otherwise it takes the first free position
													// scanning from 0, so every part gets a position.
													for(int j = 0; j < num; j++)
													{
														if(replace[j] == -1)
														{
															replace[j] = i;
															break;
														}
													}
												}
											}
											
											// The order is only applied when m_IsWordReplace is
											// set.
											if(m_IsWordReplace == true)
											{
												// Position i of the new array receives the part
												// numbered replace[i].
												WaveData[] replace2 = new WaveData[split_num];
												
												for(int i = 0; i < num; i++)
												{
													replace2[i] = m_AutoRec[replace[i]];
												}
												
												m_AutoRec = replace2;
											}
										}
									}
									
									// The capture buffer is released; the parts now hold the
									// audio.
									m_AutoRecData = null;
									
									// プレイ用スクリプトが有効になっている場合
									if(SingletonMonoBehaviour<SoundManager>.Instance.m_EnablePlayScript == true)
									{
										// With no reaction seen and a fallback file set, the first
										// part's samples and format are replaced by that file,
										// scaled by m_NoReactionGain.
										if(m_IsNoReactionPlay == true && m_NoReactionWaveFileName != null)
										{
											m_AutoRec[0].ReadWave(m_NoReactionWaveFileName);
											m_AutoRec[0].ReflectGain(m_NoReactionGain);
										}
										else
										{
											// Otherwise the first part carries the no-reaction
											// flag and a gender decision.
											m_AutoRec[0].m_IsNoReactionPlay = m_IsNoReactionPlay;
											
											// SceneManager.GetPlaySex(): 0 decides from the bin
											// counters (female only when strictly more bins lay
											// above 800 Hz), 1 forces male and 2 forces female.
											if(SceneManager.GetPlaySex() == 0)
											{
												m_AutoRec[0].m_IsFeMale = false;
												
												// サウンド振り分け判定
												if(m_MaleNum < m_FeMaleNum)
												{
													// 女性
													m_AutoRec[0].m_IsFeMale = true;
												}
											}
											else if(SceneManager.GetPlaySex() == 1)
											{
												// 男性
												m_AutoRec[0].m_IsFeMale = false;
											}
											else if(SceneManager.GetPlaySex() == 2)
											{
												// 女性
												m_AutoRec[0].m_IsFeMale = true;
											}
											
											// The script receives the parts at index PlayID*2 + 1
											// and may process or reorder them.
											SceneManager.GetPlayScript().Start(SceneManager.GetPlayScriptIndex(SingletonMonoBehaviour<SoundManager>.Instance.m_PlayID*2 + 1), ref m_AutoRec);
											
											// Later parts are appended to part 0 in array order
											// (join_id 2), e.g. three parts become p0 + p1 + p2 in
											// part 0.
											for(int i = 1; i < split_num; i++)
											{
												m_AutoRec[0].JoinWave(ref m_AutoRec[i], 2);
											}
										}
									}
									
									// The replay delay is carried on part 0, where CheckRecPlay
									// reads it.
									m_AutoRec[0].m_AutoRecPlayStartTime = m_AutoRecPlayStartTime;
									
									// Read back from part 0 so GetTrollWaveControlStartTime
									// reports what the script set.
									m_TrollStartTime = m_AutoRec[0].m_TrollStartTime;
									
									// Counters are copied to part 0 as well.
									m_AutoRec[0].m_MaleNum = m_MaleNum;
									m_AutoRec[0].m_FeMaleNum = m_FeMaleNum;
								}
							}
							
							// Clearing the manager's clip is CheckRecPlay's signal to wait and
							// then build a new clip from part 0.
							m_PlayTime = 0.0f;
							SingletonMonoBehaviour<SoundManager>.Instance.m_WaveClip = null;
							
							// AUTOREQ リアクション検出
							m_EnableReactiondB = -120.0f;
							// The reaction settings go back to their defaults after every capture,
							// so callers must set them again for the next one.
							m_EnableReactionStartTime = 0.0f;
							m_IsNoReactionPlay = false;
							m_NoReactionWaveFileName = null;
							m_NoReactionGain = 1.0f;
							m_ReactionTime = 0.0f;
							
							// AUTOREQ 分割数
							m_WordSplitNum = 0;
							// Split settings are reset the same way.
							m_WordSplitMax = 0;
							
							// AUTOREQ 無音検出
							m_EnableSilencedB = -50.0f;
							// Silence detection returns to -50 dB and 0.3 s.
							m_EnableSilenceStartTime = 0.3f;
							m_IsWordReplace = false;
							m_SilenceTime = 0.0f;
							m_WordSplitTime = null;
							m_WordSoundLessStartTime = null;
							m_WordSoundLessEndTime = null;
							
							// AUTOREQ 録音開始直前の録音時間
							m_ReserveAutoRecTime = 0.5f;
						}
						else
						{
							// AUTOREQ 録音終了処理だった場合は、自動録音を実施しない
							if(isAutoEnd)
							{
								// 録音終了チェック配列IDを更新
								m_EndRecording++;
							}
							else
							{
								// 規定の音量以上だったら、録音音量と録音時間の加算を行う
								m_AutoRecTime += Time.deltaTime;
								
								// While neither end condition holds, capture time grows and new
								// samples are appended.
								AutoRecording();
							}
						}
					}
				}
				
				// 録音時間の集計
				m_RecTime += Time.deltaTime;
			}
		}
		
		// AUTOREQ プレイチェック
		public void CheckRecPlay()
		{
			// サウンド停止時か？
			if(m_DoneAutoRecording == true)
			{
				// Only acts after a finished capture; part 0 exists whenever m_DoneAutoRecording
				// is true.
				if(SingletonMonoBehaviour<SoundManager>.Instance.m_WaveClip == null)
				{
					// Waits m_AutoRecPlayStartTime seconds, e.g. 1.0, counted in m_PlayTime,
					// before playback starts.
					if(m_PlayTime >= m_AutoRec[0].m_AutoRecPlayStartTime)
					{
						// Clip length is in frames: part 0's samples divided by its channel count,
						// at part 0's rate.
						SingletonMonoBehaviour<SoundManager>.Instance.m_WaveClip = AudioClip.Create("WaveClip", m_AutoRec[0].m_Length / m_AutoRec[0].m_Channel, m_AutoRec[0].m_Channel, m_AutoRec[0].m_SamplingRate, false, false);
						// SetData copies the samples, so later edits to part 0 do not reach the
						// clip.
						SingletonMonoBehaviour<SoundManager>.Instance.m_WaveClip.SetData(m_AutoRec[0].m_Data, 0);
						SingletonMonoBehaviour<SoundManager>.Instance.m_WaveControl.clip = SingletonMonoBehaviour<SoundManager>.Instance.m_WaveClip;
						// Plays on the manager's wave source, which Update's volume handling
						// leaves alone.
						SingletonMonoBehaviour<SoundManager>.Instance.m_WaveControl.Play();
						
						// The timer is reset so that Update's counting measures playback time from
						// here.
						m_PlayTime = 0.0f;
					}
					else
					{
						// Still waiting for the start delay.
						m_PlayTime += Time.deltaTime;
					}
				}
				else
				{
					// Once the wave source has stopped, the replay is over and recording starts
					// again.
					if(SingletonMonoBehaviour<SoundManager>.Instance.m_WaveControl != null && SingletonMonoBehaviour<SoundManager>.Instance.m_WaveControl.isPlaying == false)
					{
						// Clearing the done flag stops this method from acting until the next
						// capture finishes.
						m_PlayTime = 0.0f;
						m_DoneAutoRecording = false;
						
						// Restarts on the manager's session object, which is this object when
						// Update is the caller.
						SingletonMonoBehaviour<SoundManager>.Instance.m_WaveData[0].CheckMicrophone();
						// StartRecord resets the capture state, including the parts, to the same 1
						// second loop at the microphone rate.
						SingletonMonoBehaviour<SoundManager>.Instance.m_WaveData[0].StartRecord(SingletonMonoBehaviour<SoundManager>.Instance.m_WaveData[0].m_MicFreqMax, 1);
						
						// プレイ用スクリプトが有効になっている場合
						if(SingletonMonoBehaviour<SoundManager>.Instance.m_EnablePlayScript == true)
						{
							// The script restarts at index PlayID*2, closing the record, replay,
							// record loop.
							SceneManager.GetPlayScript().Start(SceneManager.GetPlayScriptIndex(SingletonMonoBehaviour<SoundManager>.Instance.m_PlayID*2), ref SingletonMonoBehaviour<SoundManager>.Instance.m_WaveData);
						}
					}
				}
			}
		}
	
		// 再生を終了する
		public bool EndPlaying()
		{
			// Without a microphone only a playback session (m_ControlKind 1) may stop the wave
			// source.
			if(m_EnableMicrophone == false && m_ControlKind != 1)
			{
				return false;
			}
			
			// サウンド停止時か？
			if(SingletonMonoBehaviour<SoundManager>.Instance.m_WaveControl.isPlaying == true)
			{
				// Stops the manager's shared wave source, whatever it is playing.
				SingletonMonoBehaviour<SoundManager>.Instance.m_WaveControl.Stop();
				
				return true;
			}
			
			// False when nothing was playing.
			return false;
		}
	
		// 録音終了する
		public bool EndRecord()
		{
			// Without a microphone nothing is ended and false is returned.
			if(m_EnableMicrophone == false)
			{
				return false;
			}
			
			// Clearing m_DoneAutoRecording also keeps CheckRecPlay from replaying a finished
			// capture.
			m_IsRecording = false;
			m_RecTime = 0.0f;
			
			// AUTOREQ 録音中かどうか
			m_IsAutoRecording = false;
			
			// AUTOREQ 終了したかどうか
			m_DoneAutoRecording = false;
			
			// AUTOREQ 喋りだしの時間
			m_AutoRecStartTime = 0.0f;
			
			// AUTOREQ 喋り終わりの時間
			m_AutoRecEndTime = 0.0f;
			
			// Ends recording on the default device.
			Microphone.End(null);
			
			return true;
		}
		
		//　現在の録音位置を取得する（デバッグで現在の録音位置を知りたいときとかに便利）
		public int GetRecPosition()
		{
			// -1 means no microphone or no recording in progress.
			int pos = -1;
			
			if(m_EnableMicrophone == false || Microphone.IsRecording(null) == false)
			{
				// なんもしない
			}
			else
			{
				// 現在の録音位置を教えてくれる
				pos = Microphone.GetPosition(null);
			}
			
			// Otherwise the current write position of the default device in the recording clip.
			return pos;
		}
	}
}
