/*
 * Names of the well-known objects that a scene's SceneDataHolder lists.
 */
namespace CALNORIX
{
    public enum SceneObjRoot
    {
        TerSize,
        TerNavData,
    }
}
