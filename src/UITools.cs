/*
 * Static helpers for UI resources: loading textures by resource path, quality names and colours,
 * and toggling buttons.
 */
using System;
using UnityEngine;

/// <summary>
/// UI静态工具类
/// </summary>
public class UITools
{
    private static string Icon_path = "FantasyHeroes/icon/";
    private static string[] Quality_path = new string[] { "", "Green/", "Blue/", "Purple/", "Main/", "Red/" };
    private static string[] Type_path = new string[] { "", "Helmets/", "Armor/", "Gloves/", "Boots/", "no/", "", "", "Shields/", "MeleeWeapon1H/", "MeleeWeapon1H/", "MeleeWeapon2H/" };


    /// <summary>
    /// Tries the path as given, then the path with "_[Paint]" appended, and logs an error if both
    /// fail; it returns null for an empty path, a missing resource or one that is not a Texture.
    /// </summary>
    public static Texture GetSprite(string str)
    {
        if (string.IsNullOrEmpty(str))
            return null;

        UnityEngine.Object obj = Resources.Load(str);
        if (obj == null)
        {
            obj = Resources.Load(str + "_[Paint]");
            if (obj == null)
            {
                Debug.LogError("not find sprite path=" + str);
            }
        }
        return obj as Texture;
    }

    /// <summary>
    /// 品质图片名
    /// </summary>
    public static string[] Quality_Sprite_name = new string[] { "q1", "q2", "q3", "q4", "q5", "q6" };
    /// <summary>
    /// 品质颜色
    /// </summary>
    public static Color[] Quality_Color = new Color[] { Color.white, new Color(6f / 255, 1, 0), new Color(91f / 255, 166f / 255, 1), new Color(211f / 255, 106f / 255, 1), new Color(252f / 255, 201f / 255, 0), Color.red };

    /// <summary>
    /// Objects without a UIButton are left unchanged; obj itself must not be null.
    /// </summary>
    public static void SetButtonEnable(GameObject obj, bool enabled)
    {
        UIButton btn = obj.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = enabled;
        }
    }


}
