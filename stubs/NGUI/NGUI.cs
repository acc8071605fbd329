// Stand-in for the NGUI user-interface plug-in (global namespace): widgets keep their layout state
// (size, colour, texture) and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
    public Color color { get; set; } = Color.white;
    public virtual float alpha { get => color.a; set { Color c = color; c.a = value; color = c; } }
    public int depth { get; set; }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
}

public class UIBasicSprite : UIWidget
{
}

public class UISprite : UIBasicSprite
{
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
}

public class UIRoot : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
    /// <summary>The object under the pointer, as NGUI's event system finds it (set by the host).</summary>
    public static GameObject hoveredObject;
}

/// <summary>NGUI's growable list with a public size field.</summary>
public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size = 0;

    public T this[int i] { get => buffer[i]; set => buffer[i] = value; }

    public void Add(T item)
    {
        if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, buffer.Length * 2));
        buffer[size++] = item;
    }

    public void Clear() { size = 0; }

    public T[] ToArray()
    {
        var result = new T[size];
        Array.Copy(buffer, result, size);
        return result;
    }
}
