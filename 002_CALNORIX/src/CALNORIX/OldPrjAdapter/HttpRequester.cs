/*
 * Queues HTTP GET and POST requests from Lua and runs them one at a time per queue, in two
 * coroutines hosted on GameManager, reporting each result to a single Lua callback. create()
 * starts both coroutines, setCallback supplies the handler that results go to, and release() stops
 * both coroutines. Each add call returns an id that is passed back to the callback, so Lua can
 * match responses to requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using LuaInterface;
using Nirvana;

namespace CALNORIX.OldPrjAdapter
{
    public class HttpRequester
    {
		/// <summary>
		/// One queued request; form is set only for POST tasks.
		/// </summary>
		private class Task
		{
			public string url;
			public string arg;
			public WWWForm form;
			public int timeout_s;
		}

        private LuaFunction _impl;
        private Dictionary<int, Task> m_Tasks = new Dictionary<int, Task>();
		private Dictionary<int, Task> m_PostTasks = new Dictionary<int, Task>();
        private int _callCount = 0;
        /// <summary>
        /// GET ids start at 0 and POST ids at 1, and both step by 2 before use. GET ids are
        /// therefore even (2, 4, ...) and POST ids odd (3, 5, ...), so the two never collide in the
        /// callback.
        /// </summary>
        private int _postCallCount = 1;

        private Coroutine _Coroutine = null;
		private Coroutine _postCoroutine = null;
        private HttpRequester()
        {
			var gm = MonoSingleton<GameManager>.Singleton();
            _Coroutine  = gm.StartCoroutine(coroutineToExe());
			_postCoroutine = gm.StartCoroutine(coroutineToPostExe());
        }

        public bool setCallback(LuaFunction callback_hanlder)
        {
            _impl = callback_hanlder;
            return true;
        }

		public int addPostRequest(string url, string arg, int timeout_s, WWWForm form)
		{
			_postCallCount += 2;
			Task ta = new Task();
			ta.url = url;
			ta.arg = arg;
			ta.timeout_s = timeout_s;
			ta.form = form;
			m_PostTasks.Add(_postCallCount, ta);
			return _postCallCount;
		}

        public int addRequest(string url, string arg, int timeout_s)
        {
            _callCount += 2;
            Task ta = new Task();
            ta.url = url;
            ta.arg = arg;
            ta.timeout_s = timeout_s;
            m_Tasks.Add(_callCount, ta);
            return _callCount;
        }
		
		
        /// <summary>
        /// Each pass takes whichever entry the dictionary enumerates first and waits for it to
        /// finish or time out; a timeout_s of 0 or less waits indefinitely. It then removes the
        /// entry and calls back with the url, arg, response text, text length in characters and id,
        /// passing empty text on timeout or error. The first yield delays the first pass by one
        /// frame, and the trailing yield allows at most one finished request per frame.
        /// </summary>
        private IEnumerator coroutineToExe()
        {
			yield return 0;
			while (true)
			{
				if (m_Tasks.Count != 0)
				{
					var itr = m_Tasks.GetEnumerator();
					itr.MoveNext();
					KeyValuePair<int, Task> pair = itr.Current;
					Task ta =  pair.Value;
					WWW www = new WWW(ta.url);
					float t = Time.realtimeSinceStartup;
					while (!www.isDone)
					{
						if (ta.timeout_s > 0)
						{
							if (Time.realtimeSinceStartup - t > ta.timeout_s)
							{
								break;
							}
						}
						yield return 0;
					}
					if (!www.isDone)
					{
						Debug.LogError("HttpRequester::Request error!!error=" + www.error + ",url=" + ta.url);
					}
					// Removed before calling back, so the task is dropped even if the callback
					// throws, and it is never retried.
					m_Tasks.Remove(pair.Key);
					string reStr = string.Empty;
					if (www.isDone && string.IsNullOrEmpty(www.error) && www.text != null)
					{
						reStr = www.text;
					}
					www.Dispose();
					// Exceptions from the Lua handler are caught and logged so the loop keeps
					// running, including the one raised when no callback was set.
					try 
					{ 
						
						_impl.Call(ta.url, ta.arg, reStr, reStr.Length, pair.Key); 
						
					} 
					catch(Exception e) 
					{ 
						Debug.LogErrorFormat("Call back fail.url={0},error={1}", ta.url, e.ToString());
					}

				}
				yield return 0;
			}
			
			
        }

		/// <summary>
		/// Same flow as coroutineToExe, but the request is built with ta.form, so WWW sends it as a
		/// POST.
		/// </summary>
		private IEnumerator coroutineToPostExe()
		{
			yield return 0;
			while (true)
			{
				if (m_PostTasks.Count != 0)
				{
					var itr = m_PostTasks.GetEnumerator();
					itr.MoveNext();
					KeyValuePair<int, Task> pair = itr.Current;
					Task ta = pair.Value;
					WWW www = new WWW(ta.url, ta.form);
					float t = Time.realtimeSinceStartup;
					while (!www.isDone)
					{
						if (ta.timeout_s > 0)
						{
							if (Time.realtimeSinceStartup - t > ta.timeout_s)
							{
								break;
							}
						}
						yield return 0;
					}
					if (!www.isDone)
					{
						Debug.LogError("HttpRequester::PostRequest error!!error=" + www.error + ",url=" + ta.url);
					}
					m_PostTasks.Remove(pair.Key);
					string reStr = string.Empty;
					if (www.isDone && string.IsNullOrEmpty(www.error) && www.text != null)
					{
						reStr = www.text;
					}
					www.Dispose();
					try
					{
						_impl.Call(ta.url, ta.arg, reStr, reStr.Length, pair.Key);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("Call back fail.url={0},error={1}", ta.url, e.ToString());
					}
				}
				yield return 0;
			}


		}


        /// <summary>
        /// Stops both coroutines; tasks still queued stay in the dictionaries and are never
        /// reported.
        /// </summary>
        public void release()
        {
            if (_Coroutine != null)
            {
                MonoSingleton<GameManager>.Singleton().StopCoroutine(_Coroutine);
                _Coroutine = null;
            }
			if (_postCoroutine != null)
			{
				MonoSingleton<GameManager>.Singleton().StopCoroutine(_postCoroutine);
				_postCoroutine = null;
			}
        }
		
        public static HttpRequester create()
        {
            return new HttpRequester();
        }
		
    }
}
