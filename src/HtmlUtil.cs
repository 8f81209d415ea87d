/*
 * Builds and strips a bracket markup of "[rrggbb]...[-]" colour spans and "[a event=...]...[/a]"
 * links, plus Unity "<color=...>" tags for log text. Link nests the link tag inside a colour span,
 * so Link("Go", "x") gives "[0000ff][a event=\"x\"]Go[/a][-]", which FilterHtml reduces back to
 * "Go".
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// HTML标签：
/// [a event="hello"]屏幕显示为hello
/// 输入触发程序代码[/a]
/// [-]还原字体属性（位置在后面）
/// \n换行
/// </summary>
public class HtmlUtil
{
    public static string Wapper(string name, string text, string nameColor = "ffffff", string textColor = "ffffff", string space = "")
    {
        // The space prefix goes inside the text's colour span, and only the text part ends with a
        // newline.
        return Font(name, nameColor) + FontBr(space + text, textColor);

    }

    public static string Font(string content, uint color)
    {
        // Six lowercase hex digits, so 255 gives "[0000ff]", the colour tag that FilterHtml removes.
        return "[" + color.ToString("x6") + "]" + content + "[-]";
    }

    public static string Font(string content, string color)
    {
        return "[" + color + "]" + content + "[-]";
    }

    public static string FontBr(string content, string color)
    {
        return Font(content, color) + "\n" ;
    }

    public static string FontBr(string content, uint color)
    {
        return Font(content, color) + "\n" ;
    }

    public static string Br(string content)
    {
        return "\n" + content + "\n";
    }


    public static string Link(string content, string param = "", string color = "0000ff")
    {
        return Font("[a event=\"" + param + "\"]" + content + "[/a]", color);
    }

    public static string FilterHtml(string content)
    {
        // Only tags with exactly six hex digits match, so a span built with a colour such as "fff"
        // keeps its opening tag, while its "[-]" is still removed.
        content = Regex.Replace(content, @"\[[0-9a-fA-F]{6}\]|\[a event=\""[^\""]{0,}\""\]|\[/a\]|\[-\]", string.Empty);
        return content;
    }

    /// <summary>
    /// 日志输出格式化
    /// </summary>
    /// <param name="msg">待格式化的字符串</param>
    /// <param name="strColor">指定的颜色</param>
    public static string StringDebugColor(string msg, string strColor = "#ADFF2F")
    {
        // These angle-bracket tags are not removed by FilterHtml; GameLogger.Log strips them
        // before writing.
        return "<color="+ strColor + ">"+ msg + "</color>";
    }

    /// <summary>
    /// 日志输出格式化
    /// </summary>
    /// <param name="msg">待格式化的字符串</param>
    /// <param name="color">指定的颜色</param>
    public static string StringDebugColor(string msg, Color color)
    {
        return StringDebugColor(msg, ColorUtil.ColorToString(color));
    }

}
