/*
 * Downloads a URL to a local path through a temporary file in the app's persistent DownloadCache
 * folder, and can resume a partial download. DownloadFile first asks the server for the file size
 * with a HEAD request. It then compares that size with any existing temp file to pick a starting
 * offset, or to finish at once. A coroutine reads one chunk per frame into the temp file and
 * updates the shared ProcessDetails. When the data ends it checks the MD5 if one was given, then
 * moves the temp file onto localPath. Every outcome, success or failure, is reported through
 * onComplete, and an empty string means success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;
using Nirvana;

namespace CALNORIX
{
    // 负责工程内所有文件下载任务
    public static class FileDownloader
    {
        // 下载过程详细信息
        public class ProcessDetails
        {
            /// <summary>
            /// Fraction done, from 0 to 1; returns 0 until contentLength is known (non-zero). For
            /// example, 524288 bytes of 2097152 gives 0.25.
            /// </summary>
            public float progress
            {
                get
                {
                    if (contentLength == 0)
                        return 0;
                    return (float)downloadedLength / (float)contentLength;
                }
            }
            /// <summary>
            /// Starts at the resume offset, not at zero, so progress already counts bytes that an
            /// earlier attempt downloaded.
            /// </summary>
            public long downloadedLength { get; internal set; }
            /// <summary>
            /// Bytes per second, recomputed only about every 0.2 seconds.
            /// </summary>
            public long speed { get; internal set; }
            public long contentLength { get; internal set; }
        }

        // 文件下载活动描述
        public class Request
        {
            public string url;
            public string localPath;
            /// <summary>
            /// When empty, no MD5 check is done and the temp file name carries no hash.
            /// </summary>
            public string md5 = string.Empty;
            /// <summary>
            /// Optional. When set, the downloader writes contentLength, downloadedLength and speed
            /// into it while running.
            /// </summary>
            public ProcessDetails proccessData;                 
            public bool useBreakpoint = true;
            /// <summary>
            /// This is also the size of the read buffer, so each frame writes at most this many
            /// bytes.
            /// </summary>
            public long readStep = 0x40000;         // 一次读取的字节数（默认：256K）
            /// <summary>
            /// Receives an empty string on success; otherwise the exception text or a message.
            /// </summary>
            public Action<string> onComplete;       // 完成回调(错误信息,非空则下载失败)
        }




        public static void DownloadFile(Request request)
        {          
            string fileName = Path.GetFileName(request.localPath);
            string dowmloadCachePath = Path.Combine(Application.persistentDataPath, "DownloadCache");
            // Only the file name of localPath is kept. Two requests whose local paths share a file
            // name and MD5 therefore share one temp file.
            string localTempPath = Path.Combine(dowmloadCachePath, fileName);
            // For localPath "res/a.bundle" with md5 "<md5>", the temp file is
            // DownloadCache/a.bundle-<md5>.temp. Without an MD5 it is DownloadCache/a.bundle.temp.
            if (string.IsNullOrEmpty(request.md5))
                localTempPath += ".temp";
            else
                localTempPath = localTempPath + "-" + request.md5 + ".temp";

            if (!Directory.Exists(dowmloadCachePath))
                Directory.CreateDirectory(dowmloadCachePath);

            long breakPointOffset = 0;
            string error;
            // Sends a HEAD request. On failure, error is filled in, onComplete gets the text, and
            // no coroutine starts.
            long remoteFileLength = getRemoteFileLength(request.url, out error);
            if (!string.IsNullOrEmpty(error))
            {// 获取远程文件失败 终止下载	
                if (request.onComplete != null)
                    request.onComplete(error);
                return;
            }            
            if (request.proccessData != null)
                request.proccessData.contentLength = remoteFileLength;
            // Without breakpoint resume, any leftover temp file is removed so the download starts
            // from byte 0.
            if (!request.useBreakpoint)
            {
                if (File.Exists(localTempPath))
                    File.Delete(localTempPath);
            }
            else
            {
                if (File.Exists(localTempPath))
                {
                    long localFileLength = new FileInfo(localTempPath).Length;
                    // A temp file larger than the remote file cannot be a prefix of it, so it is
                    // dropped and the download restarts from 0.
                    if (remoteFileLength < localFileLength)
                    {
                        File.Delete(localTempPath);
                    }
                    else if (remoteFileLength == localFileLength) // 请求的文件已经下载完成
                    {
                        // Equal length with a matching MD5 finishes without any network read. With
                        // no MD5, the offset stays 0 and the whole file is fetched again over the
                        // existing temp file.
                        if (!string.IsNullOrEmpty(request.md5))
                        {
                            if (verifyFileValid(localTempPath, request.md5))
                            {
                                completeDownloadSuccessfully(request, localTempPath);
                                return;
                            }
                            else
                            {
                                File.Delete(localTempPath);
                            }

                        }
                    }
                    else
                    {
                        // A shorter temp file is resumed. For a remote size of 1000000 and a local
                        // size of 600000, bytes from 600000 onward are requested and written from
                        // that position.
                        breakPointOffset = localFileLength;
                    }
                }
            }

            //下载文件到缓存文件夹             
            Scheduler.RunCoroutine(coroutineDownloadFile(request, localTempPath, breakPointOffset));
        }


        private static IEnumerator coroutineDownloadFile(Request request, string tempPath, long breakPointOffset)
        {
            string error = string.Empty;
            // OpenOrCreate keeps existing bytes, so a resumed download appends after them. Write
            // access only.
            using (FileStream fileStream = new FileStream(tempPath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                HttpWebResponse webResponse = null;
                try
                {
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(request.url);
                    // The HTTP Range start and the file position must match the same offset, or
                    // the resumed bytes would land in the wrong place.
                    webRequest.AddRange((int)breakPointOffset);
                    fileStream.Seek(breakPointOffset, SeekOrigin.Begin);
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                }
                catch (Exception exception)
                {
                    error = exception.ToString();
                }                
                if (string.IsNullOrEmpty(error))
                {
                    using (Stream webStream = webResponse.GetResponseStream())
                    {
                        byte[] buffer = new byte[request.readStep];
                        if (request.proccessData != null)
                            request.proccessData.downloadedLength = breakPointOffset;
                        long lastRecordLength = breakPointOffset;
                        float lastSpeedCaculateTime = Time.realtimeSinceStartup;
                        while (true)
                        {
                            // Waits one frame before each read, so the transfer is spread over
                            // frames at most readStep bytes at a time.
                            yield return 0;
                            try
                            {
                                int length = webStream.Read(buffer, 0, buffer.Length);
                                if (length > 0)
                                {                                    
                                    fileStream.Write(buffer, 0, length);
                                    // Flushes after every chunk so that the temp file length on
                                    // disk matches the bytes received. A later DownloadFile call
                                    // relies on that length to resume.
                                    fileStream.Flush();

                                    if (request.proccessData != null)
                                    {
                                        request.proccessData.downloadedLength += length;

                                        // 每0.2秒计算一次下载速度
                                        if(Time.realtimeSinceStartup - lastSpeedCaculateTime > 0.2)
                                        {
                                            // Speed is the bytes since the last sample divided by
                                            // the elapsed real time. For example, 307200 bytes
                                            // over 0.25 s gives 1228800 bytes per second.
                                            request.proccessData.speed = (long)((request.proccessData.downloadedLength - lastRecordLength) / (Time.realtimeSinceStartup-lastSpeedCaculateTime));
                                            lastSpeedCaculateTime = Time.realtimeSinceStartup;
                                            lastRecordLength = request.proccessData.downloadedLength;
                                        }
                                    }
                                   
                                }
                                else
                                {
                                    // A read of 0 bytes marks the end of the response stream.
                                    break;
                                }
                            }
                            catch (Exception exception)
                            {
                                // A failed read stops the loop. The bytes written so far stay in
                                // the temp file and can be resumed later.
                                error = exception.ToString();                                                                
                                break;
                            }
                        }
                        webStream.Close();
                    }
                }
                fileStream.Close();
            }
            // 文件已经下载完毕
            yield return 0;
            // Runs one frame after both streams are closed, so the temp file is complete before it
            // is checked or moved.
            if (!string.IsNullOrEmpty(error))
            {
                // 下载失败 通知
                if (request.onComplete != null)
                    request.onComplete(error);
            }
            else
            {
                // On an MD5 mismatch the temp file is kept and only the message is reported. The
                // next DownloadFile call sees equal sizes and deletes it.
                if(!string.IsNullOrEmpty(request.md5) && !verifyFileValid(tempPath, request.md5))
                {
                    if(request.onComplete != null)
                        request.onComplete("Download file md5 verify failed");
                    yield break;
                }
                completeDownloadSuccessfully(request, tempPath);                
            }
        }

        /// <summary>
        /// Moves the finished temp file into place, creating the target folder when needed. Any
        /// exception text goes to onComplete; success sends an empty string.
        /// </summary>
        private static void completeDownloadSuccessfully(Request request, string localTempPath)
        {
            string ex = string.Empty;
            try
            {
                string dir = Path.GetDirectoryName(request.localPath);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                // File.Move throws when the destination already exists, so an older copy is
                // deleted first.
                if (File.Exists(request.localPath))
                    File.Delete(request.localPath);
                File.Move(localTempPath, request.localPath);
            }
            catch (Exception exception)
            {
                ex = exception.ToString();
            }
            if (request.onComplete != null)
                request.onComplete(ex);
        }

        /// <summary>
        /// Returns the Content-Length from a HEAD response and sets error to empty. On any
        /// exception it returns 0 and puts the exception text in error.
        /// </summary>
        private static long getRemoteFileLength(string url, out string error)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    error = string.Empty;
                    return response.ContentLength;
                }
            }
            catch (Exception exception)
            {
                error = exception.ToString();
                return 0;
            }
        }

        // 校验文件MD5
        private static bool verifyFileValid(string filePath, string md5)
        {
            // Only the expected hash is lowercased before an ordinal comparison with
            // Util.md5file's result.
            string calculateResult = Util.md5file(filePath);
            return string.Equals(md5.ToLower(), calculateResult);
        }
    }
}
