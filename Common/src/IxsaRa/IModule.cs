/*
 * Lifecycle contract for a module: setup, frame updates, state change, clearing and disposal.
 */
namespace IxsaRa
{
    public interface IModule
    {
        void Init();
        void Start();
        void Update();
        void LateUpdate();
        void OnStateChange();
        void FixedUpdate();
        void Dispose();
        void Clear();
    }
}
