using System;
using UnityEngine;

public class ColorUtil
{
    //颜色转为"#RRGGBB"
    public static string ColorToString(Color color)
    {
        return "#" + ToHex(color.r) + ToHex(color.g) + ToHex(color.b);
    }

    private static string ToHex(float channel)
    {
        return ((int)Math.Round(channel * 255)).ToString("X2");
    }
}
