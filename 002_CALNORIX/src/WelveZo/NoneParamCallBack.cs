/*
 * A callback that takes no argument and returns nothing: a camera move's end, a data change.
 */
namespace WelveZo
{
    public delegate void NoneParamCallBack();
}
