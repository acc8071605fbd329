/*
 * Static helpers for reading and writing whole files and for copying and deleting files and
 * folders with System.IO. Reading a missing file logs an error and returns null. The copy and
 * delete helpers swallow every exception, so callers get no signal of failure.
 */
using UnityEngine;
using System.IO;

public class FileTool
{
    public FileTool()
    { 

    }

    /// <summary>
    /// 文件读取
    /// </summary>
    public static byte[] ReadFile(string path)
    {
        if (!File.Exists(path))
        {
            Debug.LogError("文件不存在！");
            return null;
        }

        // The whole file goes into one array sized from the stream length, so it must fit an
        // int-sized buffer.
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        BinaryReader br = new BinaryReader(fs);

        byte[] bytes = new byte[fs.Length];
        br.Read(bytes, 0, (int)fs.Length);

        br.Close();
        fs.Close();

        return bytes;
    }

    /// <summary>
    /// 文件写入
    /// </summary>
    public static bool WriteFile(byte[] data, string path)
    {
        if (data == null || path == string.Empty)
        {
            return false;
        }
        // Parent folders are created first, and FileMode.Create then overwrites any existing file.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        ////创建文件写入流和写入人实例
        FileStream fs = new FileStream(path, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(fs);

        bw.Write(data);

        bw.Close();
        fs.Close();
        return true;
    }

    /// <summary>
    /// 拷贝文件到某路径
    /// </summary>
    public static void MoveFile(string srcPath,string dirPath)
    {
        try
        {
            if (!File.Exists(srcPath))
                return;

            Directory.CreateDirectory(Path.GetDirectoryName(dirPath));
            // The source file is kept, and an existing target is overwritten.
            File.Copy(srcPath, dirPath, true);
        }
        catch
        { 
        
        }
    }

    /// <summary>
    /// 删除文件
    /// </summary>
    public static void RemoveFile(string path)
    {
        try
        {
            if (!File.Exists(path))
                return;

            File.Delete(path);
        }
        catch
        { 
        }
    }

    /// <summary>
    /// 删除文件夹
    /// </summary>
    public static void DeleteFloder(string path)
    {
        try
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists)
            {
                // Passing true deletes all contents recursively.
                dir.Delete(true);
            }
        }
        catch
        { 
        
        }
    }
}
