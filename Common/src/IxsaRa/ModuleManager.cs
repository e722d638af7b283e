/*
 * Keeps an ordered list of IModule instances and forwards each lifecycle call (Init, Start,
 * Update, FixedUpdate, Clear, Dispose) to them in insertion order. Any exception from a module is
 * logged with its stack trace and rethrown, so modules after the failing one are not called on
 * that pass. Dispose also empties the list, so the manager can be filled again afterwards.
 */
using System;
using System.Collections.Generic;

namespace IxsaRa
{
    public class ModuleManager
    {
        /// <summary>
        /// Call order for every lifecycle method is the order modules were added; AddModule does
        /// not check for duplicates, so a module added twice is called twice.
        /// </summary>
        List<IModule> mModules = new List<IModule>();
        /// <summary>
        /// Returns the live list itself, so callers who change it also change what the lifecycle
        /// methods iterate.
        /// </summary>
        public List<IModule> Modules { get => mModules; }

        public void AddModule(IModule module)
        {
            mModules.Add(module);
        }

        /// <summary>
        /// The list is re-read on each iteration, so a module added during another module's Start
        /// is started in the same pass.
        /// </summary>
        public void Start()
        {
            for (int i = 0; i < mModules.Count; i++)
            {
                try
                {
                    mModules[i].Start();
                }
                catch (Exception ex)
                {
                    Debugger.LogError(ex.Message + "\n" + ex.StackTrace);
                    // The bare throw rethrows with the original stack, which ends the loop and
                    // passes the failure to the caller.
                    throw;
                }
            }
        }

        public void Init()
        {
            for (int i = 0; i < mModules.Count; i++)
            {
                try
                {
                    mModules[i].Init();
                }
                catch (Exception ex)
                {
                    Debugger.LogError(ex.Message + "\n" + ex.StackTrace);
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike Start and Init, the try wraps the whole loop, but the effect is the same: the
        /// first failure stops the remaining Clear calls.
        /// </summary>
        public void Clear()
        {
            try
            {
                for (int i = 0; i < mModules.Count; i++)
                {
                    mModules[i].Clear();
                }
            }
            catch (Exception ex)
            {
                Debugger.LogError(ex.Message + "\n" + ex.StackTrace);
                throw;
            }
        }

        public void Dispose()
        {
            try
            {
                for (int i = 0; i < mModules.Count; i++)
                {
                    mModules[i].Dispose();
                }
                // Runs only if every Dispose succeeded; if one throws, the list keeps all modules,
                // including those already disposed.
                mModules.Clear();
            }
            catch (Exception ex)
            {
                Debugger.LogError(ex.Message + "\n" + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Removes only the first matching entry; removing an entry at or before the current index
        /// during one of the loops shifts later entries down, so the next module is not called on
        /// that pass.
        /// </summary>
        public void RemoveMod(IModule module)
        {
            mModules.Remove(module);
        }

        public void Update()
        {
            for (int i = 0; i < mModules.Count; i++)
            {
                try
                {
                    mModules[i].Update();
                }
                catch (Exception ex)
                {
                    Debugger.LogError(ex.Message + "\n" + ex.StackTrace);
                    throw;
                }
            }
        }

        public void FixedUpdate()
        {
            for (int i = 0; i < mModules.Count; i++)
            {
                try
                {
                    mModules[i].FixedUpdate();
                }
                catch (Exception ex)
                {
                    Debugger.LogError(ex.Message + "\n" + ex.StackTrace);
                    throw;
                }
            }
        }
    }
}
