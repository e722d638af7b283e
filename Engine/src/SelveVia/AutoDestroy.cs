/*
 * Counts LifeTime down by frame time and destroys its GameObject once it drops below zero, calling
 * OnDestroyHandler first; a LifeTime already negative at Start destroys the object without calling
 * the handler.
 */
using System;
using UnityEngine;

namespace SelveVia
{
    public class AutoDestroy : MonoBehaviour
    {

        public float LifeTime = 2.0f;

        public Action OnDestroyHandler;

        void OnDestroy()
        {
        }

        // Update is called once per frame
        void Update () {

            LifeTime -= Time.deltaTime;

            if (LifeTime < 0)
            {
                if (OnDestroyHandler != null)
                    OnDestroyHandler();

                Destroy(gameObject);
            }
        }

        void Start()
        {
            if (LifeTime < 0.0f)
            {
                Destroy(gameObject);
            }
        }
    }
}
