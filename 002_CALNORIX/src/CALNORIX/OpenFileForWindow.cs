/*
 * Declares the Win32 GetOpenFileName import from Comdlg32 and a sequential-layout class that
 * carries its parameters in the field order of the native open-file structure.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;


namespace CALNORIX{
	/// <summary>
	/// 自定义结构体,传递参数  
	/// 选择框设定
	/// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet= CharSet.Auto)]
    public class OpenFileName
{
	/// <summary>
	/// Must hold the marshalled size of this class, from Marshal.SizeOf, before the call, and the
	/// field order and types must match the native structure exactly.
	/// </summary>
	public int structSize = 0;
	public IntPtr dlgOwner = IntPtr.Zero;
	public IntPtr instance = IntPtr.Zero;
	public String filter = null;          //字符串对象 //情况一：用两个\0隔开，情况二：用+-4 搜索效果也要在代码中实现
	public String customFilter = null;
	public int maxCustFilter = 0;
	public int filterIndex = 0;
	/// <summary>
	/// Buffer that receives the chosen path; maxFile gives its length in characters, so the string
	/// has to be pre-filled to at least that length.
	/// </summary>
	public String file = null;
	public int maxFile = 0;
	public String fileTitle = null;
	public int maxFileTitle = 0;
	public String initialDir = null;
	public String title = null;
	public int flags = 0;
	public short fileOffset = 0;
	public short fileExtension = 0;
	public String defExt = null;
	public IntPtr custData = IntPtr.Zero;
	public IntPtr hook = IntPtr.Zero;
	public String templateName = null;
		//这段值是在VS下进行调试读取内存对比中发到的，这设定和网上：http://msdn.microsoft.com/en-us/library/ms646839(VS.85).aspx                      
	public IntPtr reservedPtr = IntPtr.Zero;
	public int reservedInt = 0;
	public int flagsEx = 0;   
}
	/// <summary>
	/// 打开文件
	/// </summary>
	public class WindowDll {
		/// <summary>
		/// return true if the file was opened,user cancels  
		/// </summary>
  [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
  public static extern bool GetOpenFileName([In, Out] OpenFileName ofn);
        
		/// <summary>
		/// 这句代码可加可不加，不会影响程序的运行
		/// </summary>
		public static bool GetOpenFileName1([In, Out] OpenFileName ofn)
		{
			// Plain pass-through that returns false when the user cancels or the call fails.
			return GetOpenFileName(ofn);
		}
	}
}
