// Stand-in for the DOTween tweening plug-in (namespaces DG.Tweening and DG.Tweening.Core).
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}

namespace DG.Tweening.Core
{
}
