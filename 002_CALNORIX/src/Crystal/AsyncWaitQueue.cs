/*
 * Tokens for asynchronous requests, counted per key. AsyncStart hands out a new token for a key;
 * AsyncComplete accepts only the latest token handed out for that key, so a result that arrives
 * after a newer request with the same key is dropped.
 */
using System.Collections.Generic;

namespace Crystal
{
    public class AsyncWaitQueue
    {
        private static AsyncWaitQueue singleton;

        private readonly Dictionary<string, int> latest = new Dictionary<string, int>();

        public static AsyncWaitQueue Singleton()
        {
            if (singleton == null)
            {
                singleton = new AsyncWaitQueue();
            }
            return singleton;
        }

        /// <summary>
        /// Tokens only grow, so a token of an earlier request never matches a later one.
        /// </summary>
        public int AsyncStart(string key)
        {
            int id;
            latest.TryGetValue(key, out id);
            latest[key] = ++id;
            return id;
        }

        public bool AsyncComplete(string key, int id)
        {
            int current;
            return latest.TryGetValue(key, out current) && current == id;
        }
    }
}
