Shader "Crystal/PostEffectBloom"
{
}
