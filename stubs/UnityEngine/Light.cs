// Stand-in for the Unity engine's lights: a light's type, colour, intensity and culling mask, kept as
// state (nothing is lit).
namespace UnityEngine
{
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1;
        public float range { get; set; } = 10;
        public int cullingMask { get; set; } = -1;
    }
}
