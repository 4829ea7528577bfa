// Stand-in for DOTween: NormalRun imports it and calls nothing in it.
namespace DG.Tweening { }
