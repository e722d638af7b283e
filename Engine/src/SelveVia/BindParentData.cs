/*
 * Serializable data for a binding parent: an optional parent Transform, a stored position,
 * rotation and scale, a parent name and a list of collider names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelveVia
{
    [Serializable]
    public class BindParentData 
    {
        //绑定的父节点可能为空
        public Transform BindParentTrans;

        //绑定的父节点 没有的话则保存世界坐标
        public Vector3 BindParentPos;
        public Quaternion BindParentRot;
        public Vector3 BindParentScale;
        //数据转化中会对这些绑定点进行计算 生成变量
        public string ParentTransName;
        public List<string> colliderList;
    }
}
