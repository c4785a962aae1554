// Stand-in for the DOTween library (namespace DG.Tweening): CuTsceneHeli names it and calls
// nothing in it, so the namespace is empty.
namespace DG.Tweening
{
}
