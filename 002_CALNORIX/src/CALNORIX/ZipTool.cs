/*
 * Compression helpers. BZip2 and GZip work on byte arrays in memory. The zip archive helpers use
 * SharpZipLib. CreateZip and ExtractZip check their arguments and throw, then hand off to FastZip.
 * CompressFile zips only the top-level files of a folder. ZipDirectory walks a folder recursively
 * through ZipSetp and returns a ZipInfo with the source size, archive size and MD5. Extraction
 * runs either at once (UnZipFileSync) or as a coroutine that reports progress (UnZipFile). Both
 * pass every entry path through GetEntryPath, which stops any entry from resolving outside the
 * target folder.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using CALNORIX;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Checksum;
using Nirvana;

namespace CALNORIX
{
    /// <summary>
    /// 压缩，解压工具
    /// </summary>
    public static class ZipTool
    {
       
        /// <summary>
        /// Result of ZipDirectory. It holds the total uncompressed source bytes, the final archive
        /// size, and the archive's MD5.
        /// </summary>
        public class ZipInfo
        {
            private long noPatchsize = 0;
            /// <summary>
            /// Sum of the lengths of all source files before compression, added up by ZipSetp.
            /// </summary>
            public long NopatchSize
            {
                get { return noPatchsize; }
                set { noPatchsize = value; }
            }
           
            private long size = 0;
            private string md5 = string.Empty;

            public string Md5
            {
                get { return md5; }
                set { md5 = value; }
            }

            public long Size
            {
                get { return size; }
                set { size = value; }
            }
        }

        // 压缩级别,默认5,范围1-9,1压缩率最低
        public static byte[] BZIP2Compress(byte[] data, int compressLevel = 5)
        {
            if (data == null)
            {
                Debug.LogError("一要压缩的数据为空！！");
                return null;
            }
            byte[] compressData = null;
            MemoryStream inStream = new MemoryStream(data);
            MemoryStream outStream = new MemoryStream();

            // The false argument keeps the streams open, so outStream can still be read with
            // ToArray afterwards.
            BZip2.Compress(inStream, outStream, false, compressLevel);

            compressData = outStream.ToArray();

            outStream.Close();
            inStream.Close();
            return compressData;
        }

        // 解压压缩数据
        public static byte[] BZIP2DeCompress(byte[] buffer)
        {
            if (buffer == null)
            {
                Debug.LogError("要解压的数据为空！！");
                return null;
            }
            MemoryStream ms = new MemoryStream(buffer);
            MemoryStream outStream = new MemoryStream();

            BZip2.Decompress(ms, outStream, false);

            // MemoryStream.ToArray still works after Close, so the result is read after both
            // streams are closed.
            ms.Close();
            outStream.Close();

            return outStream.ToArray();
        }
        public static byte[] GZIPCompress(byte[] data)
        {
            if (data == null)
            {
                Debug.LogError("一要压缩的数据为空！！");
                return null;
            }
            using (var compressedStream = new MemoryStream())
            using (var zipStream = new GZipStream(compressedStream, CompressionMode.Compress, true))
            {
                zipStream.Write(data, 0, data.Length);
                // Must close before ToArray; otherwise the last compressed block and the trailer
                // are missing from the result.
                zipStream.Close();
                return compressedStream.ToArray();
            }
        }


        public static byte[] GZIPDecompress(byte[] data)
        {
            if (data == null)
            {
                Debug.LogError("要压缩的数据为空！！");
                return null;
            }
            using (var compressedStream = new MemoryStream(data))
            using (var zipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
            using (var resultStream = new MemoryStream())
            {
                var bufferSize = 1024;
                var buffer = new byte[bufferSize];

                // Reads up to 1024 bytes at a time until Read returns 0. The final write of 0
                // bytes changes nothing.
                while (bufferSize > 0)
                {

                    bufferSize = zipStream.Read(buffer, 0, bufferSize);
                    resultStream.Write(buffer, 0, bufferSize);
                }
                zipStream.Close();
                return resultStream.ToArray();
            }
        }



        /// <summary>
        /// 创建Zip压缩包
        /// </summary>
        /// <param name="zipFileName">要压缩的ZIP文件名</param>
        /// <param name="sourceDirectory">要压缩的文件目录</param>
        /// <param name="recurse">是否递归</param>
        /// <param name="fileFilter">筛选器</param>
        public static void CreateZip(string zipFileName, string sourceDirectory, bool recurse = true, string fileFilter = "")
        {
            if (string.IsNullOrEmpty(sourceDirectory))
            {
                throw new ArgumentNullException("SourceZipDirectory");
            }

            if (string.IsNullOrEmpty(zipFileName))
            {
                throw new ArgumentNullException("TargetZipName");
            }

            if (!Directory.Exists(sourceDirectory))
            {
                throw new DirectoryNotFoundException("SourceDirecotry");
            }

            // The extension check ignores case, so "pack.ZIP" is accepted.
            if (Path.GetExtension(zipFileName).ToUpper() != ".ZIP")
            {
                throw new ArgumentException("TargetZipName  is not zip");
            }

            FastZip fz = new FastZip();
            // recurse and fileFilter are passed straight to FastZip, and an empty filter puts no
            // limit on which files are picked.
            fz.CreateZip(zipFileName, sourceDirectory, recurse, fileFilter);
        }

        /// <summary>
        ///  解压ZIP
        /// </summary>
        /// <param name="zipFileName">要解压的ZIP文件</param>
        /// <param name="targetDirectory">要解压到某目录</param>
        /// <param name="fileFilter">筛选器</param>
        public static void ExtractZip(string zipFileName, string targetDirectory, string fileFilter = "")
        {
            if (string.IsNullOrEmpty(zipFileName))
            {
                throw new ArgumentNullException("ZIPFileName");
            }

            if (!File.Exists(zipFileName))
            {
                throw new FileNotFoundException("zipFileName");
            }

            if (Path.GetExtension(zipFileName).ToUpper() != ".ZIP")
            {
                throw new ArgumentException("ZipFileName is not Zip ");
            }

            FastZip fz = new FastZip();
            // targetDirectory is not checked here and goes to FastZip unchanged.
            fz.ExtractZip(zipFileName, targetDirectory, fileFilter);
        }



        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="dirPath">压缩的文件夹路径</param>
        /// <param name="zipFilePath">输出的位置 以及xx.zip</param>
        /// <param name="compressLevel">压缩比0-9</param>
        /// <returns></returns>
        public static bool CompressFile(string dirPath, string zipFilePath = "", int compressLevel = 9)
        {
            if (string.IsNullOrEmpty(dirPath))
            {
                return false;
            }
            if (!Directory.Exists(dirPath))
            {
                return false;
            }
            //压缩文件名为空时使用文件夹名＋.zip
            if (zipFilePath == string.Empty)
            {
                // Trims one trailing separator so the default name becomes a sibling file. For
                // example, "Data/Pack/" (with '/' as separator) becomes "Data/Pack.zip" and not
                // "Data/Pack/.zip".
                if (dirPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    dirPath = dirPath.Substring(0, dirPath.Length - 1);
                }
                zipFilePath = dirPath + ".zip";
            }
            try
            {
                // Only files directly inside dirPath are added, under their bare names. Subfolders
                // are skipped.
                string[] filenames = Directory.GetFiles(dirPath);
                using (ZipOutputStream s = new ZipOutputStream(File.Create(zipFilePath)))
                {
                    s.SetLevel(compressLevel);
                    byte[] buffer = new byte[4096]; 
                    foreach (string file in filenames) 
                    { 
                          //打开压缩文件 
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file)); 
                        entry.DateTime = DateTime.Now; 
                        s.PutNextEntry(entry); 
                             
                        using (FileStream fs = File.OpenRead(file)) 
                        { 
                            int sourceBytes; 
                            do 
                            {  
                                sourceBytes = fs.Read(buffer, 0, buffer.Length); 
                                // Copies through a 4096-byte buffer. The last pass reads 0 bytes,
                                // writes nothing, and ends the loop.
                                s.Write(buffer, 0, sourceBytes); 
                            } 
                            while (sourceBytes > 0); 
                        } 
                    }
                    s.Finish();
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
            return true;
        }


        /// <summary>
        /// 压缩一个文件夹 （压缩后为 .zip）
        /// </summary>
        /// <param name="DirectoryToZip">压缩的文件夹路径</param>
        /// <param name="ZipedPath">压缩后的文件路径</param>
        /// <param name="ZipedFileName">压缩后的文件名字</param>
        /// <param name="IsEncrypt">是否加密</param>
        /// <returns></returns>
        public static ZipInfo ZipDirectory(string DirectoryToZip, string ZipedPath, string ZipedFileName = "", bool IsEncrypt = false)
        {
            if (!Directory.Exists(DirectoryToZip))
                throw new FileNotFoundException("指定的目录: " + DirectoryToZip + " 不存在!");
            // The archive is ZipedPath plus either ZipedFileName or the source folder's own name,
            // plus ".zip". For example, "out/res" zipped into "pkg" gives "pkg/res.zip".
            string ZipedFile = Path.Combine(ZipedPath, (string.IsNullOrEmpty(ZipedFileName) ? (new DirectoryInfo(DirectoryToZip)).Name : ZipedFileName) + ".zip");

            ZipInfo info = new ZipInfo();
            using (FileStream ZipFile = File.Create(ZipedFile))
            using (ZipOutputStream ZipStream = new ZipOutputStream(ZipFile))
            {
                // When IsEncrypt is true, a fixed password is set on the stream before any entry
                // is written.
                if (IsEncrypt)
                    ZipStream.Password = "123456";
               
                // An empty parent path makes entry names relative to DirectoryToZip, so the
                // folder's own name is not inside the archive.
                ZipSetp(DirectoryToZip, ZipStream, "", info);
            }
            // Size and MD5 are read only after the using block has closed the archive, so they
            // describe the finished file.
            FileInfo FilesInfo = new FileInfo(ZipedFile);
            info.Size = FilesInfo.Length;
            info.Md5 = Util.md5file(Path.GetFullPath(ZipedFile));
            return info;
        }

        private static void ZipSetp(string strDirectory, ZipOutputStream s, string parentPath,ZipInfo info)
        {
            // Adding a trailing separator lets the entries found below keep a consistent form.
            if (strDirectory[strDirectory.Length - 1] != Path.DirectorySeparatorChar)
            {
                strDirectory += Path.DirectorySeparatorChar;
            }
            Crc32 crc = new Crc32();
            string[] filenames = Directory.GetFileSystemEntries(strDirectory);
           
            foreach (string file in filenames)
            {
                // Subfolders recurse with the parent path extended by "name/". Entry names always
                // use '/', whatever the platform separator.
                if(Directory.Exists(file))
                {
                    string pPath = parentPath;
                    pPath += Path.GetFileName(file);
                    pPath += "/";
                    ZipSetp(file, s, pPath,info);
                }
                else
                {
                    FileInfo f = new FileInfo(file);
                    // Counts the uncompressed length of each file into the shared ZipInfo across
                    // all levels of recursion.
                    info.NopatchSize += f.Length;
                    using (FileStream fs = File.OpenRead(file))
                    {
                        // The whole file is loaded into memory, so the CRC and size can be set on
                        // the entry before PutNextEntry.
                        byte[] buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, buffer.Length);
                        string fileName = parentPath + Path.GetFileName(file);
                        ZipEntry entry = new ZipEntry(fileName);
                        entry.DateTime = DateTime.Now;
                        entry.Size = fs.Length;
                        fs.Close();
                        crc.Reset();
                        crc.Update(buffer);
                        // One Crc32 instance is reused for every file, so Reset must come before
                        // each Update.
                        entry.Crc = crc.Value;
                        s.PutNextEntry(entry);
                        s.Write(buffer, 0, buffer.Length);
                    }
                }
            }
        }


        // 解压
        public static bool UnZipFileSync(string zipFilePath, string unZipDir)
        {
            // A null path fails at the File.Exists check, so null and empty both return false.
            if (zipFilePath == string.Empty)
            {
                return false;
            }
            if (!File.Exists(zipFilePath))
            {
                return false;
            }
            //解压文件夹为空时默认与压缩文件同路径同文件名文件夹   
            if (unZipDir == string.Empty)
            {
                // With no target folder, the archive name without its extension is used. For
                // example, "dl/patch.zip" extracts to "dl/patch/".
                unZipDir = zipFilePath.Replace(Path.GetFileName(zipFilePath), Path.GetFileNameWithoutExtension(zipFilePath));
            }
            if (!unZipDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                unZipDir += Path.DirectorySeparatorChar;
            }
            if (!Directory.Exists(unZipDir))
            {
                Directory.CreateDirectory(unZipDir);
            }
            try
            {
                using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFilePath)))
                {
                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        string fileName = Path.GetFileName(theEntry.Name);
                        // Throws when an entry resolves outside unZipDir. The catch below turns
                        // that into a false return, and files already extracted stay on disk.
                        string entryPath = GetEntryPath(unZipDir, Path.Combine(unZipDir, theEntry.Name));
                        if (directoryName.Length > 0)
                        {
                            Directory.CreateDirectory(GetEntryPath(unZipDir, Path.Combine(unZipDir, directoryName)));
                        }
                        // Entries with an empty file name are folder entries and only create the
                        // folder above.
                        if (fileName != String.Empty)
                        {
                            using (FileStream streamWriter = File.Create(entryPath))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    // ZipInputStream.Read returns 0 at the end of the current
                                    // entry, which ends the copy for that entry.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
            return true;
        }


        // 返回条目的完整路径，条目必须位于解压目录之内
        private static string GetEntryPath(string baseDir, string entryPath)
        {
            string root = Path.GetFullPath(baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()) && !root.EndsWith("\\"))
                root += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(entryPath);
            // Entries such as "../x" resolve above root and are rejected with an IOException.
            if (!fullPath.StartsWith(root, StringComparison.Ordinal))
                throw new IOException("Zip entry is outside the target directory: " + entryPath);
            return fullPath;
        }

        public delegate void UnZipDelegate(float progress);
        // 解压一个文件
        public static void UnZipFile(string zipFilePath, string unZipDir,UnZipDelegate onUnZipDel,Action<string> onComplete, long progressUpdateStep = 1000000)
        {
            if (zipFilePath == string.Empty)
            {
                if (onComplete != null)
                    onComplete("Zip file path is Empty!");
                return;
            }

            if (!File.Exists(zipFilePath))
            {
                if (onComplete != null)
                    onComplete("Zip file not Exit:" + zipFilePath);
                return;
            }

            // Unlike UnZipFileSync, an empty target folder is an error here and not replaced by a
            // default.
            if(string.IsNullOrEmpty(unZipDir))
            {
                if (onComplete != null)
                    onComplete("UnZipDir is Empty!");
                return;
            }
            try
            {
                if (!Directory.Exists(unZipDir))
                    Directory.CreateDirectory(unZipDir);
                Scheduler.RunCoroutine(coroutineUnzipFile(zipFilePath, unZipDir, onUnZipDel, onComplete, progressUpdateStep));
            }
            catch (Exception exception)
            {
                if (onComplete != null)
                    onComplete(exception.ToString());
            }
        }


        // 解压一个文件
        private static IEnumerator coroutineUnzipFile(string zipFilePath, string unZipDir, UnZipDelegate onUnZipDel, Action<string> onComplete, long progressUpdateStep = 1000000)
        {
            // Wrapping both callbacks once makes each later call null-safe.
            Action<string> onCompleteEve = delegate (string err)
            {
                if (onComplete != null)
                    onComplete(err);
            };        
            UnZipDelegate onUnZipDelEve = delegate (float progress)
            {
                if (onUnZipDel != null)
                    onUnZipDel(progress);
            };        
            // Reports 0 and waits one frame before the archive is opened.
            onUnZipDelEve(0f);
            yield return 0;
            // 解压文件
            string error = string.Empty;
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFilePath)))
            {
                // Progress is measured against the archive file length, with each finished entry's
                // compressed size added. Headers count toward the length, so the value ends
                // somewhat under 1 before the final report.
                long totalSize = new FileInfo(zipFilePath).Length;
                long curUnzipSize = 0;
                long updateProgressStep = 0;
                byte[] data = new byte[2048];
                ZipEntry theEntry;
                while (true)
                {
                    try
                    {
                        // C# does not allow yield return inside a try block that has a catch. Each
                        // call that can throw is therefore wrapped on its own, and its failure is
                        // saved into error.
                        theEntry = s.GetNextEntry();
                    }
                    catch (Exception exception)
                    {
                        error = exception.ToString();
                        break;
                    }
                    if (theEntry == null)
                        break;
                    string fileName = Path.GetFileName(theEntry.Name);
                    string entryPath = string.Empty;
                    try
                    {
                        // Same containment check as UnZipFileSync. A rejected entry ends
                        // extraction with the exception text as the error.
                        entryPath = GetEntryPath(unZipDir, Path.Combine(unZipDir, theEntry.Name));
                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        if (directoryName.Length > 0)
                            Directory.CreateDirectory(GetEntryPath(unZipDir, Path.Combine(unZipDir, directoryName)));
                    }
                    catch (Exception exception)
                    {
                        error = exception.ToString();
                        break;
                    }
                    // Folder entries (no file name) do not add to progress, because only a
                    // finished file copy updates the counters.
                    if (fileName != string.Empty)
                    {
                        using (FileStream streamWriter = File.Create(entryPath))
                        {
                            while (true)
                            {
                                int size = 0;
                                try
                                {
                                    size = s.Read(data, 0, data.Length);
                                }
                                catch (Exception exception)
                                {
                                    error = exception.ToString();
                                    break;
                                }
                                if (size > 0)
                                {
                                    try
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    catch (Exception exception)
                                    {
                                        error = exception.ToString();
                                        break;
                                    }
                                }
                                else
                                {
                                    // 更新解压进度
                                    curUnzipSize += theEntry.CompressedSize;
                                    // Progress is reported, and a frame yielded, only once the
                                    // accumulated compressed bytes reach the step. With a step of
                                    // 1000000 and entries of 400000 each, the third entry raises
                                    // the total to 1200000, reports, and carries 200000 forward.
                                    updateProgressStep += theEntry.CompressedSize;
                                    if (updateProgressStep >= progressUpdateStep)
                                    {
                                        updateProgressStep -= progressUpdateStep;
                                        float pro = 0;
                                        if (totalSize != 0)
                                        {
                                            pro = (float)curUnzipSize / (float)totalSize;
                                        }
                                        onUnZipDelEve(pro);
                                        yield return 0;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    // A read or write error breaks only the inner copy loop. This check then stops
                    // the loop over entries.
                    if (!string.IsNullOrEmpty(error))
                        break;
                }
            }
            // 1 is always reported, even after an error, and then onComplete gets the error text,
            // which is empty on success.
            onUnZipDelEve(1f);
            onCompleteEve(error);
        }
    }
}
