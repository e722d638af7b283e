/*
 * Fills the lucky bag description panel. Each Show activates the panel, destroys the rows spawned
 * by the previous call and creates one LuckyBagDescItem row per lottery reward under objParent. It
 * then sets the description text.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;
using Random = System.Random;

namespace WolfKill
{
    public class LuckyBagDesc : MonoBehaviour
    {
        public UIText txtDescription;
        public GameObject objItem;
        public GameObject objParent;
        /// <summary>
        /// Tracks the spawned rows so that the next Show can remove them.
        /// </summary>
        private readonly List<GameObject> spawnedItems = new List<GameObject>();

        public void Show(LuckyBagResponseData luckyBag)
        {
            gameObject.SetActive(true);
            foreach (GameObject old in spawnedItems)
            {
                if (old != null) Destroy(old);
            }
            spawnedItems.Clear();
            for (int i = 0; i < luckyBag.lotteryRewards.Count; i++)
            {
                LuckyBagResponseLotteryReward reward = luckyBag.lotteryRewards[i];
                GameObject go = Instantiate(objItem, objParent.transform);
                spawnedItems.Add(go);
                LuckyBagDescItem item = go.GetComponent<LuckyBagDescItem>();
                // Odd rows are dark, so index 0 is light, 1 is dark and 2 is light.
                item.Init(reward,i%2!=0);
            }
           
            txtDescription.text = luckyBag.lotteryDesc;
        }
        
    }
}
