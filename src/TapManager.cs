/*
 * Tracks the current touches each frame in Update, keeping per-touch phase, first and current
 * positions, movement and time held. Current positions are clamped to the rectangle from (0,0) to
 * the limit given to SetLimitPosition. Update copies the current state into a second buffer before
 * reading input, so GetTouch(true) returns the previous frame's data. Static methods reach the
 * single instance to read state or zero counts and timers.
 */
using UnityEngine;

/// <summary>
/// タッチ処理クラス.
/// </summary>
public class TapManager : SingletonMonoBehaviour<TapManager> {
	/// <summary> クラス名取得 </summary>
	private const string c_ClassName = "TapManager";

	public static int m_TouchMax = 10;		//!< タッチ最大数

	public struct TOUCH {
		public int	num;
		public TOUCH_INFO[] info;
	}

	/// <summary>
	/// position_1st and pinch_position keep the raw position from Began, while position is clamped;
	/// touch_time is seconds since Began, summed from Time.deltaTime.
	/// </summary>
	public struct TOUCH_INFO {
		public TouchPhase	phase;
		public Vector2		position_1st;
		public Vector2		position;
		public Vector2		deltaPosition;
		public Vector2		pinch_position;
		public float		touch_time;
	}
	private TOUCH	m_Touch;										//!< タッチ情報
	private TOUCH	m_DelayTouch;									//!< タッチ情報
	/// <summary>
	/// Stays (0,0) until SetLimitPosition runs, and until then every tracked coordinate clamps to
	/// 0.
	/// </summary>
	private Vector2	m_LimitPosition;								//!< 位置補正限界

	void Start() {
		m_Touch.num = 0;
		m_Touch.info = new TOUCH_INFO[m_TouchMax];
		m_DelayTouch.num = 0;
		m_DelayTouch.info = new TOUCH_INFO[m_TouchMax];
		for (int i = 0; i < m_TouchMax; i++) {
			m_Touch.info[i] = new TOUCH_INFO();
			m_DelayTouch.info[i] = new TOUCH_INFO();
			m_Touch.info[i].touch_time = 0.0f;
			m_DelayTouch.info[i].touch_time = 0.0f;
		}
	}

	void LateUpdate() {
	}

	void FixedUpdate() {
	}

	void Update() {
		// Copied field by field before input is read, so m_DelayTouch stays one frame behind
		// m_Touch.
		m_DelayTouch.num = m_Touch.num;
		for (int i = 0; i < m_TouchMax; i++) {
			m_DelayTouch.info[i].phase = m_Touch.info[i].phase;
			m_DelayTouch.info[i].position_1st = m_Touch.info[i].position_1st;
			m_DelayTouch.info[i].position = m_Touch.info[i].position;
			m_DelayTouch.info[i].deltaPosition = m_Touch.info[i].deltaPosition;
			m_DelayTouch.info[i].pinch_position = m_Touch.info[i].pinch_position;
			m_DelayTouch.info[i].touch_time = m_Touch.info[i].touch_time;
		}

		m_Touch.num = Input.touchCount;

		int loop = 0;
		for (; loop < m_Touch.num; loop++) {
			m_Touch.info[loop].phase = Input.GetTouch (loop).phase;

			if (m_Touch.info[loop].phase == TouchPhase.Began) {
				m_Touch.info[loop].position_1st = new Vector2(Input.GetTouch (loop).position.x, Input.GetTouch (loop).position.y);
				m_Touch.info[loop].pinch_position = new Vector2(Input.GetTouch (loop).position.x, Input.GetTouch (loop).position.y);
				m_Touch.info[loop].touch_time = 0.0f;
				// position takes the raw value here, so the deltaPosition below measures only the
				// clamp: a Began at x 120 with limit x 100 gives deltaPosition.x of -20.
				m_Touch.info[loop].position = new Vector2 (Input.GetTouch (loop).position.x, Input.GetTouch (loop).position.y);

			}
			else {
				m_Touch.info[loop].touch_time += Time.deltaTime;
			}

			// 動く限界の計算
			float touch_x = Input.GetTouch (loop).position.x;
			float touch_y = Input.GetTouch (loop).position.y;
			if (touch_x < 0.0f) {
				touch_x = 0.0f;
			} else if (touch_x > m_LimitPosition.x) {
				touch_x = m_LimitPosition.x;
			}

			if (touch_y < 0.0f) {
				touch_y = 0.0f;
			} else if (touch_y > m_LimitPosition.y) {
				touch_y = m_LimitPosition.y;
			}

			m_Touch.info[loop].deltaPosition = new Vector2(touch_x - m_Touch.info[loop].position.x, touch_y - m_Touch.info[loop].position.y);
			m_Touch.info[loop].position = new Vector2 (touch_x, touch_y);
		}
		// Slots past the live count get their timers reset.
		for (; loop < m_TouchMax; loop++) {
			m_Touch.info[loop].touch_time = 0.0f;
		}
	}

	/// <summary>
	/// タッチ情報の取得。
	/// </summary>
	public static TOUCH GetTouch(bool is_delay = false) {
		// TOUCH is a struct, so the caller gets its own copy of num, but info still refers to the
		// same array that Update rewrites every frame.
		if (is_delay == false) {
			return SingletonMonoBehaviour<TapManager>.Instance.m_Touch;
		}
		return SingletonMonoBehaviour<TapManager>.Instance.m_DelayTouch;
	}

	/// <summary>
	/// 入力を無効化する
	/// </summary>
	public static void ClearTouch () {
		// Only the count is zeroed; the next Update restores it from Input.touchCount, and because
		// that Update copies the count first, the delayed buffer then reads zero.
		SingletonMonoBehaviour<TapManager>.Instance.m_Touch.num = 0;
	}
	public static void ClearDelayTouch () {
		SingletonMonoBehaviour<TapManager>.Instance.m_DelayTouch.num = 0;
	}

	/// <summary>
	/// タイムを無効化する
	/// </summary>
	public static void ClearTouchTime () {
		for (int i = 0; i < m_TouchMax; i++) {
			SingletonMonoBehaviour<TapManager>.Instance.m_Touch.info[i].touch_time = 0.0f;
			SingletonMonoBehaviour<TapManager>.Instance.m_DelayTouch.info[i].touch_time = 0.0f;
		}
	}

	/// <summary>
	/// 位置補正限界セット
	/// </summary>
	/// <param name="limit_x">X</param>
	/// <param name="limit_y">Y</param>
	public static void SetLimitPosition(float limit_x, float limit_y) {
		SingletonMonoBehaviour<TapManager>.Instance.m_LimitPosition = new Vector2(limit_x, limit_y);
	}
};
