/// <summary>
/// ショップ画面
/// </summary>
public class SceneShop {
	/// <summary>
	/// ショップ画面のサブステート
	/// </summary>
	public enum eAction {
		Idle = 1,	// 通常処理
	}
}
