// Stand-ins for plug-in namespaces the scripts import and don't use (DOTween, Graphy, an AdMob
// wrapper): declared, nothing more.
namespace DG.Tweening { }
namespace Tayx.Graphy { }
namespace admob { }
