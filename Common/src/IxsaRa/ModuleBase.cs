/*
 * Derives from Singleton<T> and implements IModule with empty virtual lifecycle hooks, so a module
 * subclass overrides only the callbacks it needs and leaves the others as no-ops.
 */
namespace IxsaRa
{
    public class ModuleBase<T> : Singleton<T>, IModule
        where T : class, new()
    {

        public virtual void Init()
        {

        }

        public virtual void Start()
        {

        }

        public virtual void Update()
        {

        }

        public virtual void LateUpdate()
        {

        }

        public virtual void OnStateChange()
        {
        }

        public virtual void FixedUpdate()
        {
        }

        public virtual void Dispose()
        {
        }

        public virtual void Clear()
        {
        }
    }
}
