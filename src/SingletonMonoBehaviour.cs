using UnityEngine;

/// <summary>
/// シーンに一つだけ置くMonoBehaviourの基底クラス
/// </summary>
/// <typeparam name="T">派生クラス</typeparam>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	private static T m_Instance;

	/// <summary>
	/// The scene's component of type T. Each manager is made by AddComponent and some have Awake
	/// methods of their own, so the instance is found on first use, not set in a base Awake, and
	/// found again once the one held has been destroyed.
	/// </summary>
	public static T Instance {
		get {
			if (m_Instance == null) {
				m_Instance = (T)FindObjectOfType(typeof(T));
			}
			return m_Instance;
		}
	}
}
