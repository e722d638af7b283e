/*
 * Declares the WkCareerSystem class, which holds no members or behavior.
 */
namespace WolfKill
{
    public class WkCareerSystem
    {
    }
}
