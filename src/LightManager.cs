/*
 * Drives one Light component on this singleton's GameObject from a list of settings keyed by name
 * and index, such as night*2. MakeLight adds the Light on first use, loads a LightInfo record into
 * a setting and replaces the scene ambient colour. When the setting is enabled, MakeLight also
 * pushes its type, colour, intensity and transform to the Light. Update afterwards reapplies the
 * position and rotation of the first enabled setting when it is flagged for renewal or follows the
 * camera. The list is made in Start, so static calls made before that store no settings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// @breif LightManager
// @note  
public class LightManager : SingletonMonoBehaviour<LightManager>
{
    // クラス名
    private const string c_ClassName = "LightManager";

    // ライト文字
    public static string[] m_LightName = {
        "daylight",
        "evening",
        "night",
        "room",
    };

    // 現在使用ライト
    Light m_Light;

    // ライト設定用クラス
    class LightSetting
    {
        /// <summary>
        /// Built as m_LightName[id] + "*" + index, so EVENING with index 3 gives evening*3. This
        /// string is the only key used for finding, updating and deleting a setting.
        /// </summary>
        public string m_Name;               // 名前
        public bool m_Enable;               // 有効無効判定
        /// <summary>
        /// Set by MakeLight and SetEnable, and every frame for billboard settings; Update applies
        /// the transform once and then clears it.
        /// </summary>
        public bool m_IsRenew;              // 現在ターンの更新判断
        public Vector3 m_Position;          // ライト座標
        public Vector3 m_Rotation;          // ライト回転
        public bool m_IsBillBoard;          // ビルボード判定
        public bool m_IsCameraFix;          // カメラ固定
        public Vector3 m_FixPosition;       // 固定座標
        public eLightTypeID m_Type;         // ライトタイプ
        public Color m_Color;               // ライトカラー
        public float m_Intensity;           // 影響強さ
        public float m_Range;               // 最大距離
        public LightSetting(eLightID id, int index, bool enable = true)
        {
            // Ids at or above Max leave every field at its default, m_Name null included.
            if (id < eLightID.Max)
            {
                m_Name = m_LightName[(int)id] + "*" + index;
                m_Enable = enable;
                m_IsRenew = false;
                m_Position = Vector3.zero;
                m_Rotation = Vector3.zero;
                m_IsBillBoard = false;
                m_IsCameraFix = false;
                m_FixPosition = Vector3.one;
                // The defaults are white, directional, intensity 0.8 and range 10; MakeLight
                // overwrites them from the record.
                m_Type = eLightTypeID.DIRECTIONAL;
                m_Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                m_Intensity = 0.8f;
                m_Range = 10.0f;
            }
        }
    }

    // ライト設定情報リスト
    private List<LightSetting> m_LightSetting;

    // ライトID
    public enum eLightID
    {
        DAYLIGHT = 0,
        EVENING,
        NIGHT,
        ROOM,
        Max
    };

    // ライトのタイプ
    public enum eLightTypeID
    {
        SPOT = 0,
        DIRECTIONAL,
        POINT,
        Max
    };

    // 起動
    void Start () 
    {
        m_Light = null;
        // The static methods test this list for null, so until Start runs they find no settings.
        m_LightSetting = new List<LightSetting>();
    }

    // 最終更新
    void LateUpdate () 
    {
    }

    // 固定更新
    void FixedUpdate () 
    {
    }

    // ローカル更新
    void Update () 
    {
        if (m_LightSetting != null && m_LightSetting.Count > 0)
        {
            Vector3 add_rot;
            // Read once per frame, before the loop.
            Vector3 cam_rot = CameraManager.GetCameraBillBoardRotation();
            for (int i = 0; i < m_LightSetting.Count; ++i)
            {
                // 有効でない場合はとばす
                if (!m_LightSetting[i].m_Enable)
                {
                    continue;
                }
                add_rot = Vector3.zero;
                if (m_LightSetting[i].m_IsBillBoard)
                {
                    // Billboard settings renew every frame so they keep turning with the camera.
                    // For example, m_Rotation (30,0,0) plus camera (0,90,0) gives Euler (30,90,0).
                    add_rot = cam_rot;
                    m_LightSetting[i].m_IsRenew = true;
                }
                if (m_LightSetting[i].m_IsRenew)
                {
                    // Only position and rotation change here; type, colour and intensity come from
                    // MakeLight and SetEnable.
                    transform.position = new Vector3(m_LightSetting[i].m_Position.x, m_LightSetting[i].m_Position.y, m_LightSetting[i].m_Position.z);
                    transform.rotation = Quaternion.Euler((m_LightSetting[i].m_Rotation.x + add_rot.x), (m_LightSetting[i].m_Rotation.y + add_rot.y), (m_LightSetting[i].m_Rotation.z + add_rot.z));
                    m_LightSetting[i].m_IsRenew = false;
                }
                // The loop stops after the first enabled setting, so only the earliest enabled
                // entry in the list drives the Light.
                break;
            }
        }
    }

    // @breif ライト作成
    // @note  インスペクタ値等を加味して作成する
    // param  id ライトID
    // param  index データ
    // param  enable 有効判定
    // return true or false
    static public bool MakeLight(eLightID id, int index, bool enable = false)
    {
        // ライトコンポーネント取得
        if (LightManager.Instance.m_Light == null)
        {
            // One Light serves every setting, and it is added only when none is held, for example
            // after DestroyLightComponent.
            LightManager.Instance.m_Light = LightManager.Instance.gameObject.AddComponent<Light>();
        }
        // バイナリデータ取得
        BinaryManager<LightInfo.BODY> bin = new BinaryManager<LightInfo.BODY>(LightInfo.FILENAME, true, "/Bin/");
        // Read(0) runs only when the header ID matches; the record below is fetched whatever this
        // check returns.
        if (bin.CheckHeaderID(LightInfo.ID))
        {
            // 取得
            bin.Read(0);
        }

        // 設定条件が取得できている場合
        if(LightManager.Instance.m_LightSetting != null)
        {
            // 指定ライト条件を取得
            LightSetting setting = FindLightSetting(id, index);
            // 条件がない場合
            if(setting == null)
            {
                // The setting is added when missing, and the lookup that follows then returns the
                // new entry.
                LightManager.Instance.m_LightSetting.Add(new LightSetting(id, index, enable));
            }
            // 再取得
            setting = FindLightSetting(id, index);
 
            // データ取得
            LightInfo.BODY data = bin.GetData((int)id);

            // 座標
            setting.m_Position = new Vector3(data.m_PosX, data.m_PosY, data.m_PosZ);
            // 回転
            setting.m_Rotation = new Vector3(data.m_RotX, data.m_RotY, data.m_RotZ);
            // アンビエントライト
            RenderSettings.ambientLight = new Color(
                data.m_AmbientColorR / 255f,
                data.m_AmbientColorG / 255f,
                data.m_AmbientColorB / 255f,
                data.m_AmbientColorA / 255f);
            // 表示判定
            setting.m_IsBillBoard = Convert.ToBoolean(data.m_IsBillBoard);
            // ライトの種類
            setting.m_Type = (eLightTypeID)data.m_Type;
            // ライトの色
            setting.m_Color = new Color(
                data.m_ColorR / 255f,
                data.m_ColorG / 255f,
                data.m_ColorB / 255f,
                data.m_ColorA / 255f);
            // ライトの影響力
            setting.m_Intensity = data.m_Intensity;
            // ライトの最大距離
            setting.m_Range = data.m_Range;

            // 指定指定を更新
            setting.m_Enable = enable;
            // The record is chosen by (int)id, so index only tells settings apart. Its 0-255
            // colour values are divided by 255, so 128 becomes about 0.502. The ambient colour is
            // replaced on every call, enabled or not, and the renew flag makes the next Update
            // apply the transform.
            setting.m_IsRenew = true;

            // 有効の場合
            if (enable)
            {
                // ライトタイプ取得
                switch (setting.m_Type)
                {
                    // A record type outside SPOT to POINT matches no case and leaves the Light's
                    // type unchanged.
                    case eLightTypeID.SPOT:
                        LightManager.Instance.m_Light.type = LightType.Spot;
                        break;
                    case eLightTypeID.DIRECTIONAL:
                        LightManager.Instance.m_Light.type = LightType.Directional;
                        break;
                    case eLightTypeID.POINT:
                        LightManager.Instance.m_Light.type = LightType.Point;
                        // Range is applied only for point lights.
                        LightManager.Instance.m_Light.range = setting.m_Range;
                        break;
                }

                LightManager.Instance.m_Light.color = setting.m_Color;
                LightManager.Instance.m_Light.intensity = setting.m_Intensity;
                LightManager.Instance.transform.position = setting.m_Position;
                LightManager.Instance.transform.rotation = Quaternion.Euler(setting.m_Rotation.x, setting.m_Rotation.y, setting.m_Rotation.z);
            }

            // Returns true whenever the list exists, whether the light was enabled or not.
            return true;
        }
        return false;
    }

    // @breif ライト情報表示
    // @note  
    // param  id ライトID
    // param  index データ
    // param  enable 有効判定
    // return true or false
    static public bool SetEnable(eLightID id, int index, bool enable)
    {
        // Reapplies the stored setting without reading the binary. m_Light must already exist,
        // which MakeLight ensures.
        LightSetting setting = FindLightSetting(id, index);
        if (setting != null)
        {
            setting.m_Enable = enable;
            // The Light is updated whatever enable is; the flag only decides whether Update picks
            // this entry later.
            setting.m_IsRenew = true;

            // ライトタイプ取得
            switch (setting.m_Type)
            {
                case eLightTypeID.SPOT:
                    LightManager.Instance.m_Light.type = LightType.Spot;
                    break;
                case eLightTypeID.DIRECTIONAL:
                    LightManager.Instance.m_Light.type = LightType.Directional;
                    break;
                case eLightTypeID.POINT:
                    LightManager.Instance.m_Light.type = LightType.Point;
                    LightManager.Instance.m_Light.range = setting.m_Range;
                    break;
            }

            LightManager.Instance.m_Light.color = setting.m_Color;
            LightManager.Instance.m_Light.intensity = setting.m_Intensity;
            LightManager.Instance.transform.position = setting.m_Position;
            LightManager.Instance.transform.rotation = Quaternion.Euler((setting.m_Rotation.x), (setting.m_Rotation.y), (setting.m_Rotation.z));

            return true;
        }
        // Returns false when no setting has this id and index.
        return false;
    }

    // @breif ライト情報削除
    // @note  
    // param  id ライトID
    // param  index データ
    // return 
    static public void DeleteLightSetting(eLightID id, int index)
    {
        if (LightManager.Instance.m_LightSetting != null && LightManager.Instance.m_LightSetting.Count > 0)
        {
            // 指定ライトを検索
            for (int i = 0; i < LightManager.Instance.m_LightSetting.Count; ++i)
            {
                // Stops at the first match. MakeLight adds a name only when it is missing, so
                // names stay unique.
                if (LightManager.Instance.m_LightSetting[i].m_Name == (m_LightName[(int)id] + "*" + index))
                {
                    LightManager.Instance.m_LightSetting.RemoveAt(i);
                    break;
                }
            }
        }
    }

    // @breif ライト情報すべて削除
    // @note  
    // param  
    // return 
    static public void DeleteLightSettingAll()
    {
        if (LightManager.Instance.m_LightSetting != null && LightManager.Instance.m_LightSetting.Count > 0)
        {
            // The --i, ++i step keeps i at 0, so each pass removes the head of the list until
            // Count is 0. Three entries take three passes.
            for (int i = 0; i < LightManager.Instance.m_LightSetting.Count; --i, ++i)
            {
                LightManager.Instance.m_LightSetting.RemoveAt(i);
            }
        }
    }

    // @breif ライト情報検索
    // @note  
    // param  id ライトID
    // param  index データ
    // return ライト設定情報
    static private LightSetting FindLightSetting(eLightID id, int index)
    {
        if (LightManager.Instance.m_LightSetting != null && LightManager.Instance.m_LightSetting.Count > 0)
        {
            // 指定ライトを検索
            for (int i = 0; i < LightManager.Instance.m_LightSetting.Count; ++i)
            {
                // A linear search on the composed name; the first match is returned.
                if (LightManager.Instance.m_LightSetting[i].m_Name == (m_LightName[(int)id] + "*" + index))
                {
                    return LightManager.Instance.m_LightSetting[i];
                }
            }
        }
        return null;
    }

    // @breif ライトコンポーネント破棄
    // @note  
    // param  
    // return 
    static public bool DestroyLightComponent()
    {
        // ライトコンポーネントが取得できている場合
        if (LightManager.Instance.m_Light != null)
        {
            // 破棄
            Destroy(LightManager.Instance.m_Light);
            // Clearing the field lets the next MakeLight add a new Light. Unity's Destroy
            // completes at the end of the frame.
            LightManager.Instance.m_Light = null;
            return true;
        }
        return false;
    }

}
