// Stand-in for UnityEngine.ParticleSystem: it draws no particles.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public void Emit(int count)
        {
        }
    }
}
