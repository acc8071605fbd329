/*
 * Holds a string-to-string map serialized with the component and answers lookups by key; the Lua
 * bridge reads it and parses numbers from the values.
 */
using UnityEngine;

using System;

using Nirvana;

namespace WelveZo
{
    public class DataHolder : MonoBehaviour
    {
        private static Logger logger = LogSystem.GetLogger("DataHolder");

        [Serializable]
        public class StringDic : SerializableDictionary<string,string>
        {

        }

        [SerializeField]
        private StringDic strData;
        public DataHolder()
        {
        }

        /// <summary>
        /// Returns null, not an empty string, when the key is absent.
        /// </summary>
        public string GetStr(string key)
        {
            if(strData.ContainsKey(key))
            {
                return strData[key];
            }

            return null;
        }
    }
}
