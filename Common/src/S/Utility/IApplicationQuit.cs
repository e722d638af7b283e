/*
 * Lets an object receive a callback when the application quits.
 */
using UnityEngine;

namespace S.Utility
{
    public interface IApplicationQuit
    {


        void OnApplicationQuit();
    }
}
