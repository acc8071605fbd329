/*
 * Gets and sets UIEffectPanel fields for Lua through a component handle. The panel travels as a
 * pool handle, the layer type enum as an int, and the AddQueue flag through boolToInt and
 * intToBool.
 */
using UnityEngine;
using LuaInterface;
using System;
using System.Net.Sockets;
using WelveZo;


namespace CALNORIX
{
	public class UIEffectPanelToLua:ComponentToLua<UIEffectPanel>
	{
		public UIEffectPanelToLua ()
		{
		}
		public static int GetPanelObj(int effHandle)
		{
			UIEffectPanel effCom = UIEffectPanelToLua.GetCom (effHandle);
			UIPanel panel = effCom.m_Panel;
			if(panel == null)
			{
				return ToLuaAccelerator.NULL;
			}
			// Registers the panel's GameObject in LuaObjectPool and returns that handle. A missing
			// panel returns ToLuaAccelerator.NULL.
			return LuaObjectPool.singleton ().NewGameObject (panel.gameObject);
		}
		public static void SetPanelObj(int effHandle,int panelObjHandle)
		{
			UIEffectPanel effCom = UIEffectPanelToLua.GetCom (effHandle);
			GameObject panelObj = LuaObjectPool.singleton ().GetGameObject (panelObjHandle);
			// GetComponent yields null when the object has no UIPanel, and that null then clears
			// m_Panel.
			UIPanel panel = panelObj.GetComponent<UIPanel> ();
			effCom.m_Panel = panel;
		}
		public static int GetLayerType(int effHandle)
		{
			UIEffectPanel effCom = UIEffectPanelToLua.GetCom (effHandle);
			return (int) effCom.m_LayerType;
		}
		public static void SetLayerType(int effHandle ,int layerType)
		{
			UIEffectPanel effCom = UIEffectPanelToLua.GetCom (effHandle);
			// Lua must pass a value defined in UIEffectPanel.Type, because the integer is cast to
			// the enum as it is.
			effCom.m_LayerType =(UIEffectPanel.Type) layerType;
		}
		public static int GetRenderQueueOffset(int effHandle)
		{
			UIEffectPanel effCom = UIEffectPanelToLua.GetCom (effHandle);
			return (int) effCom.m_RenderQueueOffset;
		}
		public static void SetRenderQueueOffset(int effHandle ,int off)
		{
			UIEffectPanel effCom = UIEffectPanelToLua.GetCom (effHandle);
			effCom.m_RenderQueueOffset = off;
		}

		public static int GetAddQueueFlag(int effHandle)
		{
			UIEffectPanel effCom = UIEffectPanelToLua.GetCom (effHandle);
			return  effCom.AddQueue.boolToInt();
		}
		public static void SetAddQueueFlag(int effHandle ,int flag)
		{
			UIEffectPanel effCom = UIEffectPanelToLua.GetCom (effHandle);
			effCom.AddQueue = flag.intToBool ();
		}
	}

}
