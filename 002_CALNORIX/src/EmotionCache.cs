/*
 * Plain data holders: EmotionData records index range, widget size, line, position and object;
 * EmotionMarkGo pairs mark strings and an index with a GameObject.
 */
using UnityEngine;

public class EmotionData
{
    public int start_index;
    public int end_index;
    public int final_index;
    public float widget_width;
    public float widget_hight;
    public int line_index;
    public Vector3 pos;
    public GameObject go;

    public EmotionData()
    {
        widget_width = 0;
        widget_hight = 0;
    }

}

public class EmotionMarkGo
{
    public string child_mark;
    public GameObject go;
    public int str_index;
    public string new_mark;
}
