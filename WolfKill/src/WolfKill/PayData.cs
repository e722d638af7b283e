/*
 * Plain payment record: Android and iOS pay points as untyped objects, a type, extrends text and a
 * typeId that defaults to 2118.
 */
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class PayData//氪金信息
    {
        public object payPoint_android;
        public object payPoint_ios;
        public int type;
        public string extrends;
        public int typeId = 2118;
    }
}
