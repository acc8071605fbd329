/*
 * Defines platform identifiers and reports the target platform; getTargetPlatform returns Android
 * whatever device the code runs on.
 */
using UnityEngine;

namespace CALNORIX.OldPrjAdapter
{
	public class PlatformAdapter
	{

		public PlatformAdapter()
        {

        }

		public enum Platform
        {
            PLATFORM_OS_WINDOWS = 0,
			PLATFORM_OS_MAC     = 1,
            PLATFORM_OS_ANDROID = 2,
			PLATFORM_OS_IPHONE  = 3,
			PLATFORM_OS_IPAD    = 4,
			
        };
        static public Platform getTargetPlatform()
        {
            return Platform.PLATFORM_OS_ANDROID;
        }
	}
}
