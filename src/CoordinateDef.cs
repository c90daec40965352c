/*
 * Converts positions from a 640x480 script space with a top-left origin into centred screen units.
 * These units are scaled from a 1440x1080 reference by the current screen height.
 */
using UnityEngine;

static class CoordinateDef
{
    // スクリプト中での幅・高さ
    const float scriptWidth = 640.0f;
    /// <summary>
    /// FixedResolutionCoordinate divides by these script dimensions.
    /// </summary>
    const float scriptHeight = 480.0f;

    const float defWidth = 1440.0f;
    const float defHeight = 1080.0f;

    // システムスキン/フォント拡大率
    public static float SysScale = 1.8f;
    public static float FontScale = 1.8f;

    /// <summary>
    /// 解像度によって変動する高さを返す。
    /// </summary>
    public static float ValidHeight
    {
        get
        {
            return Screen.height;
        }
    }

    /// <summary>
    /// 解像度によって変動する幅を返す。
    /// 解像度が違っても中心と端の距離を数値として返す
    /// </summary>
    public static float ValidWidth
    {
        get
        {
            // Width follows height only, keeping a 4:3 span; at a height of 720 this gives 1440 *
            // 0.667 = 960.
            return defWidth * ResolutionScale;
        }
    }

    /// <summary>
    /// 1080p画面上に存在するIndicator等をそのまま置き換えられるようにするための定数。
    /// </summary>
    public static float ResolutionScale
    {
        get
        {
            // For example, 720 / 1080 gives about 0.667.
            return Screen.height / defHeight;
        }
    }

    /// <summary>
    /// 座標を、stgファイルの表記に合わせて変更する
    /// </summary>
    public static Vector2 FixedCoordinate( Vector2 pos )
    {
        var width = ValidWidth;
        var height = ValidHeight;

        // With width 960 and height 720, pos (0, 0) maps to (-480, 360): the origin moves to the
        // centre and y is flipped.
        var x = (-0.5f * width) + pos.x;
        var y = (0.5f * height) - pos.y;

        return new Vector2( x, y );
    }

    public static Vector2 FixedResolutionCoordinate( Vector2 pos )
    {
        // At a height of 720, both x (960 / 640) and y (720 / 480) are scaled by 1.5.
        var x = pos.x * ValidWidth / scriptWidth;
        var y = pos.y * ValidHeight / scriptHeight;

        return new Vector2( x, y );
    }
}
