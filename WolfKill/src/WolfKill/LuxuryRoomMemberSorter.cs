/*
 * Orders room members by role first, then by contribution. Owner, SecondOwner and Manager come
 * first in that order, all other roles share the last rank, and members within a rank are ordered
 * by giveScores from high to low.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using SelveVia;
using IxsaRa;
using System;

namespace WolfKill {
    public class LuxuryRoomMemberSorter : IComparer<Member> {
        public int Compare(Member x, Member y) {
            int priorityX = GetPriority((RoleType)x.roleType);
            int priorityY = GetPriority((RoleType)y.roleType);
            // Lower priority sorts first, e.g. Manager (2) against any other role (3) gives −1, so
            // the Manager comes first.
            int priorityComparison = priorityX.CompareTo(priorityY);
            if (priorityComparison == 0) {
                // 优先级相同时，按贡献大小由大到小排序
                return y.giveScores.CompareTo(x.giveScores);
            }
            return priorityComparison;
        }

        // 获取职位/角色类型的优先级（数值越小优先级越高）
        private int GetPriority(RoleType roleType) {
            switch (roleType) {
                case RoleType.Owner:
                    return 0;
                case RoleType.SecondOwner:
                    return 1;
                case RoleType.Manager:
                    return 2;
                // Every other role value shares priority 3 and is told apart only by giveScores.
                default:
                    return 3;
            }
        }
    }
}
