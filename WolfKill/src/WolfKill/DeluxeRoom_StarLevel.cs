/*
 * Draws a star rating as four kinds of star, each cloned from its own template under one parent.
 * The kinds are big filled, small filled, big hollow and small hollow. SetStarInfo hides
 * everything, computes how many of each kind to show from the real level and a target level, then
 * shows them in that order. Stars already created are kept in per-kind lists and reused across
 * calls, so objects are only instantiated when a count grows past its pool.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using GameCode.Scripts.Manager;
using UnityEngine;

namespace WolfKill {
    public class DeluxeRoom_StarLevel : MonoBehaviour
    {
        public readonly List<GameObject> _star1List = new List<GameObject>();//大亮星
        public readonly List<GameObject> _star2List = new List<GameObject>();//小亮星
        public readonly List<GameObject> _star3List = new List<GameObject>();//大灰星
        public readonly List<GameObject> _star4List = new List<GameObject>();//小灰星
        public GameObject objParentStar;
        public GameObject star_t_b;
        public GameObject star_f_b;
        public GameObject star_t_s;
        public GameObject star_f_s;


        /// <summary>
        /// Hides the templates and every pooled star; SetStarInfo calls this first so stars from an
        /// earlier level do not linger.
        /// </summary>
        public void Reset()
        {
            star_t_b.SetActive(false);
            star_f_b.SetActive(false);
            star_t_s.SetActive(false);
            star_f_s.SetActive(false);
            foreach (var item in _star1List)
            {
                item.SetActive(false);
            }
            foreach (var item in _star2List)
            {
                item.SetActive(false);
            }
            foreach (var item in _star3List)
            {
                item.SetActive(false);
            }
            foreach (var item in _star4List)
            {
                item.SetActive(false);
            }
        }

        public void SetStarInfo(int realLevel, int tempStarLevel)
        {
            Reset();
            // The target is never below the real level. Example: realLevel 12, tempStarLevel 18
            // gives 2 big filled, 1 big hollow (18/5 - 2), 0 small filled and 3 small hollow (18 -
            // 5*3). With a target of 14 instead, there is no big hollow star, so it gives 2 small
            // filled and 2 small hollow.
            tempStarLevel = Math.Max(realLevel, tempStarLevel);
            var tempStarBigLeve1 = realLevel / 5;//实心大星数量
            var xinXise = tempStarLevel / 5 - tempStarBigLeve1;  //空心大星数量
            var hasXinXing = xinXise > 0;
            // When any big hollow star is shown, the filled remainder (realLevel % 5) is not drawn
            // as small stars.
            var tempStarSmaLeve1 = (hasXinXing) ? 0 : realLevel % 5; //实心小星数量
            var xinXisem = (hasXinXing) ? (tempStarLevel - 5 * (tempStarBigLeve1 + xinXise)) : (tempStarLevel - realLevel);  //空心小星数量

            Debugger.Log($"===实心大星数量【{tempStarBigLeve1}】==空心大星数量【{xinXise}】==实心小星数量【{tempStarSmaLeve1}】==空心小星数量【{xinXisem}】===");

            CreateOneTypeStars(tempStarBigLeve1, star_t_b, _star1List);
            CreateOneTypeStars(tempStarSmaLeve1, star_t_s, _star2List);
            CreateOneTypeStars(xinXise, star_f_b, _star3List);
            CreateOneTypeStars(xinXisem, star_f_s, _star4List);
        }

        void CreateOneTypeStars(int starNum, GameObject starObj, List<GameObject> _starList) {
            for (int i = 0; i < starNum; i++) {
                if (i < _starList.Count) {
                    _starList[i].SetActive(true);
                    // Moving each reused star to the last sibling keeps the on-screen order
                    // matching the call order in SetStarInfo, even though pooled stars keep their
                    // old positions.
                    _starList[i].transform.SetAsLastSibling();
                } else {
                    CreateOneStar(starObj, _starList);
                }
            }
        }

        void CreateOneStar(GameObject starObj, List<GameObject> starList) {
            var nTrs = GameObject.Instantiate(starObj, objParentStar.transform);
            nTrs.transform.SetAsLastSibling();
            nTrs.SetActive(true);
            starList.Add(nTrs);
        }
    }
}
