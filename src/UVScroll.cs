/*
 * Scrolls texture offsets of named materials on this object's renderer, either steadily with time
 * or back and forth along a sine when m_Repeat is set. Each setting first finds its material index
 * by name, which takes one Update, and scrolls from the next frame on.
 */
using UnityEngine;

[System.Serializable]
public class UVScrollInfo
{
	public string	m_MaterialName;		//どのマテリアルか
	public string	m_PropertyName;		//どのプロパティか
	public float	m_ScrollSpeedX;		//X方向の速度
	public float	m_ScrollSpeedY;		//Y方向の速度
	public bool		m_Repeat;			//周期的に繰り返しをするかどうか

	//処理上必要な値
	[HideInInspector]
	public int		m_MaterialID = -1;	//レンダラの何番にあるマテリアルか
}

public class UVScroll : MonoBehaviour
{
    public UVScrollInfo[]	m_UVScrollSetting;

	void Update()
	{
		for (int i = 0; i < m_UVScrollSetting.Length; i++)
  		{
			//必要なデータが足りていたら
			if (m_UVScrollSetting[i].m_MaterialID > -1)
 			{
				//x と y をfloatで書くのと一緒
				Vector2 set_val = new Vector2(m_UVScrollSetting[i].m_ScrollSpeedX, m_UVScrollSetting[i].m_ScrollSpeedY);

				float time = Time.time;//現在の経過時間

				//リピートするなら
				if (m_UVScrollSetting[i].m_Repeat)
				{
					//サインカーブさせる
					time = Mathf.Sin(time);
				}

				set_val *= time;

				//スクロール
 				renderer.materials[m_UVScrollSetting[i].m_MaterialID].SetTextureOffset(m_UVScrollSetting[i].m_PropertyName, set_val);
			}
			//足りないデータを探す
			else
			{
				//レンダラの中にあるマテリアルの数から、
				for (int j = 0; j < renderer.materials.Length; j++)
				{
					// An empty separator array splits on whitespace, so "name (Instance)" matches
					// "name". A name that matches nothing is searched for again every frame.
					string[] temp = renderer.materials[j].name.Split(new char[0]);
					if (temp[0] == m_UVScrollSetting[i].m_MaterialName)
					{
						m_UVScrollSetting[i].m_MaterialID = j;
						break;
					}
					//マテリアル名を探す
				}
			}
		}
	}
}
