/*
 * Keeps a keyed set of typed properties for one scene-editor object, each with a display name,
 * declared type, value and inspector visibility, and round-trips them through XML child elements.
 * Values enter through AddProperty (which sets the default), SetData or ReadProperty, and leave
 * through GetInt, GetString or WriteProperty. Every change raises a dirty flag, and Update turns
 * it into at most one call of the notify callback per frame. Init has to supply that callback, and
 * changes made before then stay pending. Inspector drawing is handed to the callbacks given to
 * Init.
 */
using System.Collections.Generic;
using System.Xml;
using System;
using WelveZo;
using UnityEngine;

namespace CALNORIX{
public class EditorSceneObjDataHolder : MonoBehaviour
{
    private NoneParamCallBack m_DataChangeNotify;
    private NoneParamCallBack m_OnGuiDel;
    private NoneParamCallBack m_OnEnableGuiDel;
    private SceneEditorObj m_Type;
    /// <summary>
    /// One property entry; type is the declared type that SetData and getData&lt;T&gt; check
    /// against, and guiShowType decides how the inspector shows it.
    /// </summary>
    private class Data
    {
        public string key;
        public string showName;
        public System.Type type;
        public object data;
        public GuiType guiShowType = GuiType.EditAble;
    }
    public enum GuiType
    {
        NotShow,
        EditAble,
        EditDisable,
    }
    private Dictionary<string, Data> m_Data = new Dictionary<string, Data>();
    /// <summary>
    /// Set by any change and cleared in Update only after the notify callback has run.
    /// </summary>
    private bool m_Dirty;
    /// <summary>
    /// notify指定显示数据的方法
    /// onGui在显示脚本面板时显示的OnGui方法
    /// onEnableGui是在脚本显示的OnEnable方法
    /// </summary>
    public void Init(SceneEditorObj type, NoneParamCallBack notify, NoneParamCallBack onGui, NoneParamCallBack onEnableGui)
    {
        m_Type = type;
        m_DataChangeNotify = notify;
        m_OnGuiDel = onGui;
        m_OnEnableGuiDel = onEnableGui;
    }

    void Start()
    {

    }
    void Update()
    {
        // Several changes in one frame produce a single notify call; with no callback yet the flag
        // stays set, so the first frame after Init reports them.
        if (m_Dirty && m_DataChangeNotify != null)
        {
            m_DataChangeNotify();
            m_Dirty = false;
        }
    }
    public void OnGUIEnable()
    {
        if (m_OnEnableGuiDel != null)
            m_OnEnableGuiDel();
    }
    public void OnInspectorGUI()
    {
        if (m_OnGuiDel != null)
            m_OnGuiDel();

		foreach (var child in m_Data.Values)
        {
            showDataInspector(child);
        }
    }
    private void showDataInspector(Data data)
    {
    }
    public void AddProperty(string key, string showName, Type perType, object defaultVal, GuiType guiType = GuiType.EditAble)
    {
        // A duplicate key is logged and ignored, so the first definition (type, name and default)
        // stays.
        if(m_Data.ContainsKey(key))
        {
            Debug.LogError("Add same property in EditorSceneObjDataHolder!!!key=" + key);
            return;
        }
        Data data = new Data();

        data.type = perType;
        data.showName = showName;
        // The default is stored as given, without checking it against perType.
        data.data = defaultVal;
        data.key = key;
        data.guiShowType = guiType;
        m_Data.Add(key, data);

        SetDirty();
    }
    public void ReadProperty(string key, XmlNode node, string dataAttri = null)
    {
        // The XML child element name defaults to the key; a missing element leaves the current
        // value as it is.
        if (dataAttri == null)
            dataAttri = key;
        XmlNode child = node.SelectSingleNode(dataAttri);
        if(child != null)
        {
            string dataStr = child.InnerText;
            setDataByString(dataStr, key);
        }
    }
    public void WriteProperty(string key, XmlNode writeTo, string dataAttr = null)
    {
        if (dataAttr == null)
            dataAttr = key;
        // Always appends a new element, so writing the same key twice to one node leaves two
        // children.
        XmlNode target = writeTo.OwnerDocument.CreateElement(dataAttr);
        target.InnerText = dataToXmlString(key);
        writeTo.AppendChild(target);
    }
    private string dataToXmlString(string key)
    {
        Data perData = getData(key);
        if (perData == null)
            return null;
        // Booleans are written as 1 or 0 and enums as their integer value, matching what
        // setDataByString parses back; other types use ToString.
        if(perData.type == typeof(bool))
        {
            return ((bool)perData.data) ? "1" : "0";
        }
        else if(perData.type.IsEnum)
        {
            return ((int)perData.data) + "";
        }
        else
        {
            return perData.data + "";
        }

    }
    private void setDataByString(string data,string key)
    {
        Data perData = getData(key);
        if (perData == null)
            return;
        object oldData = perData.data;
        // Only int, string, bool and enum can be read; int.Parse throws on non-numeric text such
        // as "true".
        if (perData.type == typeof(int))
        {
            perData.data = int.Parse(data);
        }
        else if (perData.type == typeof(string))
        {
            perData.data = data;
        }
        else if (perData.type == typeof(bool))
        {
            int num = int.Parse(data);
            // Any non-zero number counts as true, e.g. "2" gives true and "0" gives false.
            perData.data = (num == 0) ? false : true;
        }
        else if (perData.type.IsEnum)
        {
            // The integer becomes the enum value with that number, e.g. "3" gives the member
            // valued 3, even if no member is declared with it.
            perData.data = Enum.ToObject(perData.type, int.Parse(data));
        }
        else
        {
            // Unsupported types such as float are logged and keep their old value.
            Debug.LogError("EditorSceneObjDataHolder::setDataByString error!type not exsit!!type=" + perData.type.ToString());
            return;
        }
        if (!Equals(oldData, perData.data))
            SetDirty();
    }
    public int GetInt(string key)
    {
        return getData<int>(key);
    }
    public string GetDisplayName(string key)
    {
		Data perData = getData(key);
        if (perData != null)
            return perData.showName;
        return null;
    }
    public void SetData(string key, object data)
    {
        var perData = getData(key);
        if(perData != null)
        {
            if (Equals(perData.data, data))
                return;
            // The value's runtime type must equal the declared type exactly, so an int given for
            // an enum property is rejected; null is only taken by a property of a reference type.
            if (data == null ? perData.type.IsValueType : perData.type != data.GetType())
            {
                Debug.LogError("EditorSceneObjDataHolder::SetData error!type not fixed!data type=" + perData.type.ToString() + ",value type=" + data?.GetType());
                return;
            }
            perData.data = data;
            SetDirty();
        }

    }
    public string GetString(string key)
    {
        return getData<string>(key);
    }
    private T getData<T>(string key)
    {
        Data perData = null;
        // Unlike getData(string), a missing key returns default(T) without logging; a type
        // mismatch logs and returns default, e.g. GetInt on a string property gives 0.
        if (m_Data.TryGetValue(key, out perData) && perData != null)
        {
            if (perData.type == typeof(T))
            {
                return (T)perData.data;
            }
            else
            {
                Debug.LogError("EditorSceneObjDataHolder::GetData<> error!type not fill!key=" + key + ",data type=" + perData.type.ToString());
                return default(T);
            }
        }
        return default(T);
        
    }
    private Data getData(string key)
    {
        Data perData = null;
        // Missing keys are logged and give null, which each caller here turns into a null result
        // or no change.
        if (m_Data.TryGetValue(key, out perData))
            return perData;

        Debug.LogError("EditorSceneObjDataHolder::getData error,data not exist with key!key="+key);
        return null;
    }
    private void SetDirty()
    {
        m_Dirty = true;
    }
}
}
