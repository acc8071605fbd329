Shader "CALNORIX/CameraGray"
{
}
