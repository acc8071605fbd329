/*
 * The kind of object that the scene editor places; EditorSceneObjDataHolder keeps it with its
 * properties. The build itself names no kind.
 */
namespace CALNORIX
{
    public enum SceneEditorObj
    {
    }
}
