// Stand-in for the shadow asset's two types that src/FastShadowReceiver/IProjector.cs names; nothing uses them.
namespace FastShadowReceiver
{
    public struct ClipPlanes { }
    public interface ITransformPredictor { }
}
