using UnityEngine;
using Nirvana;
using WelveZo;

namespace CALNORIX
{
    /// <summary>
    /// AudioManager 公共静态方法 输出封装类
    /// </summary>
    public class AudioManagerToLua
    {
        /// <summary>
        /// 设置背景音开关
        /// </summary>
        /// <param name="flag">1:开 0:关</param>
        public static void SetBgFlag(int flag)
        {
            MonoSingleton<AudioManager>.Singleton().SetBgFlag(flag.intToBool());
        }

        /// <summary>
        /// 设置音效开关
        /// </summary>
        /// <param name="flag">1:开 0:关</param>
        public static void SetEffectFlag(int flag)
        {
            MonoSingleton<AudioManager>.Singleton().SetEffectFlag(flag.intToBool());
        }
 
        /// <summary>
        /// 停止播放背景音乐
        /// </summary>
        public static void StopBg()
        {
            MonoSingleton<AudioManager>.Singleton().StopBg();
        }

        /// <summary>
        /// 据路径播放背景音乐
        /// </summary>
        /// <param name="path">音频所处路径</param>
        public static void PlayBgByPath(string path)
        {
            MonoSingleton<AudioManager>.Singleton().PlayBg(path);
        }

        /// <summary>
        /// 据AssetId播放背景音乐
        /// </summary>
        /// <param name="assetId">音频AssetId</param>
        public static void PlayBgByAssetId(AssetID assetId)
        {
            MonoSingleton<AudioManager>.Singleton().PlayBg(assetId);
        }

        /// <summary>
        /// 据AudioItem播放背景音乐
        /// </summary>
        /// <param name="audioItem">音频AudioItem</param>
        public static void PlayBgByAudioItem(AudioItem audioItem)
        {
            MonoSingleton<AudioManager>.Singleton().PlayBg(audioItem);
        }

        //----------------------------------------------effect---------------------------------------------------------//

        /// <summary>
        /// 据路径播放音效
        /// </summary>
        /// <param name="path"></param>
        public static void PlayEffectByPath(string path)
        {
            MonoSingleton<AudioManager>.Singleton().PlayEffect(path);
        }

        /// <summary>
        /// 据AudioItem播放音效
        /// </summary>
        /// <param name="item"></param>
        public static void PlayEffectByAudioItem(AudioItem item)
        {
            PlayEffectByAudioItemWithPlayer(item);
        }

        /// <summary>
        /// 据AudioItem 播放音效 带返回值 播放器
        /// </summary>
        /// <param name="item"></param>
        /// <returns>AudioPlayer</returns>
        public static AudioPlayer PlayEffectByAudioItemWithPlayer(AudioItem item)
        {
            return MonoSingleton<AudioManager>.Singleton().PlayEffect(item);
        }

        /// <summary>
        /// 据AssetId播放音效
        /// </summary>
        /// <param name="assetID"></param>
        public static void PlayEffectByAssetId(AssetID assetID)
        {
            MonoSingleton<AudioManager>.Singleton().PlayEffect(assetID);
        }

        //----------------------------------------------pos---------------------------------------------------------//
        /// <summary>
        /// 据AudioItem播放指定3d位置的音效
        /// </summary>
        /// <param name="item"></param>
        /// <param name="position"></param>
        public static void PlayPosEffectByAudioItem(AudioItem item, Vector3 position)
        {
            PlayPosEffectByAudioItemWithPlayer(item, position);
        }

        /// <summary>
        /// 据AudioItem播放指定3d位置的音效  带返回值 播放器
        /// </summary>
        /// <param name="item"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public static AudioPlayer PlayPosEffectByAudioItemWithPlayer(AudioItem item, Vector3 position)
        {
            return MonoSingleton<AudioManager>.Singleton().PlayEffect(item, position);
        }

        /// <summary>
        /// 据AssetId播放指定3d位置的音效
        /// </summary>
        /// <param name="assetID"></param>
        /// <param name="position"></param>
        public static void PlayPosEffectByAssetId(AssetID assetID, Vector3 position)
        {
            MonoSingleton<AudioManager>.Singleton().PlayEffect(assetID, position);
        }

        //----------------------------------------------trans---------------------------------------------------------//
        /// <summary>
        /// 播放挂载勾物体之上的Effect
        /// </summary>
        /// <param name="item">Effect的audiotItem</param>
        /// <param name="posObj">挂载的物体</param>
        public static void PlayTransEffectByAudioItem(AudioItem item, int posObj)
        {
            PlayTransEffectByAudioItemWithPlayer(item, posObj);
        }

        /// <summary>
        /// 据AudioItem播放挂载某一对象上的音效  带返回值 播放器
        /// </summary>
        /// <param name="item"></param>
        /// <param name="posObj"></param>
        /// <returns></returns>
        public static AudioPlayer PlayTransEffectByAudioItemWithPlayer(AudioItem item, int posObj)
        {
            Transform posObjTrans = LuaObjectPool.singleton().GetTransform(posObj);
            return MonoSingleton<AudioManager>.Singleton().PlayEffect(item, posObjTrans);
        }

        /// <summary>
        /// 据assetId播放挂载某一对象上的音效
        /// </summary>
        /// <param name="assetID"></param>
        /// <param name="posObj"></param>
        public static void PlayTransEffectByAssetId(AssetID assetID, int posObj)
        {
            Transform posObjTrans = LuaObjectPool.singleton().GetTransform(posObj);
            MonoSingleton<AudioManager>.Singleton().PlayEffect(assetID, posObjTrans);
        }
    }
}
