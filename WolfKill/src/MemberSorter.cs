/*
 * Comparer for sorting Member objects by role: Owner first, then SecondOwner, then Manager, then
 * every other role.
 */
using System.Collections.Generic;

public class MemberSorter : IComparer<Member>
{
    public int Compare(Member x, Member y)
    {
        var priorityX = this.GetPriority(( RoleType) x.roleType);
        var priorityY = this.GetPriority(( RoleType) y.roleType);
        return priorityX.CompareTo(priorityY);
    }

    /// <summary>
    /// A lower number sorts earlier; all unlisted roles share 3 and compare as equal.
    /// </summary>
    private int GetPriority(RoleType roleType)
    {
        switch (roleType)
        {
            case RoleType.Owner:
                return 0;
            case RoleType.SecondOwner:
                return 1;
            case RoleType.Manager:
                return 2;
            default:
                return 3;
        }
    }
}
