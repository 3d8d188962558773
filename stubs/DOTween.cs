// A plain stand-in for DOTween's namespace, which the level script names: nothing in it is called.
namespace DG.Tweening
{
	internal static class NamespaceMarker { }
}
