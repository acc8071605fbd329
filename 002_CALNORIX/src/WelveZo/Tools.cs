/*
 * General helpers: string formatting through one shared StringBuilder, recursive layer setting,
 * NGUI colour tags, a squared-distance test, path splitting and regex whole-word matching. The
 * whole-word helpers build their patterns through formatString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace WelveZo
{
/// <summary>
/// Common tools
/// </summary>
public class Tools
{
    /// <summary>
    /// Shared by every formatString overload. Each call clears it before formatting, and ToString
    /// returns a new string, so earlier results are unaffected.
    /// </summary>
    static private System.Text.StringBuilder s_StrBuilder = new System.Text.StringBuilder(200);

    public static string formatString(string format, object arg0)
    {
        s_StrBuilder.Remove(0, s_StrBuilder.Length);
        s_StrBuilder.AppendFormat(format, arg0);
        return s_StrBuilder.ToString();
    }

    public static string formatString(string format, object arg0, object arg1)
    {
        s_StrBuilder.Remove(0, s_StrBuilder.Length);
        s_StrBuilder.AppendFormat(format, arg0, arg1);
        return s_StrBuilder.ToString();
    }

    public static string formatString(string format, object arg0, object arg1, object arg2)
    {
        s_StrBuilder.Remove(0, s_StrBuilder.Length);
        s_StrBuilder.AppendFormat(format, arg0, arg1, arg2);
        return s_StrBuilder.ToString();
    }

    public static string formatString(string format, params object[] args)
    {
        s_StrBuilder.Remove(0, s_StrBuilder.Length);
        s_StrBuilder.AppendFormat(format, args);
        return s_StrBuilder.ToString();
    }


    /// <summary>
    /// Sets a game object and all of its children to the specified layer.
    /// </summary>

    static public void setLayerRecursively(GameObject obj, int layer)
    {
        if (obj != null)
        {
            obj.layer = layer;
            Transform t = obj.transform;
            // Works depth-first: each child and all its descendants are set before the next child.
            // A null obj does nothing.
            for (int i = 0; i != t.childCount; ++i)
            {
                
                Transform child = t.GetChild(i);
                setLayerRecursively(child.gameObject, layer);
            }
        }
    }

    //Convert color to bbCode hex string. e.g: "[FF0000]"
    public static string ColorToBBCode(Color color)
    {
        // Channels are scaled by 255 and truncated, not rounded, so (1, 0.5, 0) gives 255, 127, 0
        // and the tag "[FF7F00]".
        return string.Format("[{0:X2}{1:X2}{2:X2}]", (int)(color.r * 255f), (int)(color.g * 255f), (int)(color.b * 255f));
    }


    /// <summary>
    /// from和to之间的距离小于dis返回true
    /// </summary>
    public static bool isDisLonger(float dis, Vector3 from, Vector3 to)
    {
        Vector3 dif = to - from;
        // Squared lengths avoid a square root. With dis 2 and a difference of (1,1,1), 4 > 3
        // returns true, and a distance exactly equal to dis returns false.
        float dis2 = dif.x * dif.x + dif.y * dif.y + dif.z * dif.z;
        if (dis * dis > dis2)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 获取路径中的文件名
    /// </summary>
    public static string GetPathFileName(string filePath)
    {
        int start = filePath.LastIndexOf("/") + 1;
        int end = filePath.LastIndexOf(".");
        // Only '/' separates folders here. "ui/icons/sword.png" gives start 9 and end 14, so
        // "sword". When the last dot lies before the last slash, as in "a.b/c", end becomes the
        // length and "c" is returned.
        if (end < start)
        {
            end = filePath.Length;
        }
        return filePath.Substring(start, end - start);
    }

    public static string GetPathForder(string filePath)
    {
        // '\\' is used only when there is no '/'. The result keeps the trailing separator, so
        // "ui/icons/sword.png" gives "ui/icons/".
        int firstIndex = filePath.LastIndexOf('/');
        if (firstIndex < 0)
        {
            firstIndex = filePath.LastIndexOf('\\');
        }
        if (firstIndex < 0)
        {
            Debug.LogError("Tool::GetPathForder error!invalid file path=" + filePath);
            return null;
        }
        return filePath.Substring(0, firstIndex + 1);
    }

    /// <summary>
    /// 查找相对路径
    /// </summary>
    public static string FindChildPath(Transform ch, Transform parent)
    {
        string path = null;
        if (ch != null)
        {
            path = ch.name;
            Transform p = ch;
            // Walks up from ch and prefixes each ancestor's name until parent is reached; parent
            // itself is left out, so Root/A/B/C with parent A yields "B/C". If parent is not an
            // ancestor, the path runs up to and includes the root.
            while (p.parent != null)
            {
                p = p.parent;
                if (p == parent)
                {
                    break;
                }
                path = p.name +"/"+ path;
            }
        }
        return path;
    }

    //整词匹配
    public static bool IsWholeWordMatch(string original, string word)
    {
        // The word is escaped so regex characters in it match literally, then wrapped in
        // word-boundary anchors.
        string wordStr = formatString(@"\b{0}\b", System.Text.RegularExpressions.Regex.Escape(word));
        return System.Text.RegularExpressions.Regex.IsMatch(original, wordStr);
    }

    //匹配整词数
    public static int GetWholeWordMatchCount(string original, string word)
    {
        string wordStr = formatString(@"\b{0}\b", System.Text.RegularExpressions.Regex.Escape(word));
        // Counts non-overlapping matches of the same escaped, boundary-wrapped pattern.
        return System.Text.RegularExpressions.Regex.Matches(original, wordStr).Count;
    }

}
}
