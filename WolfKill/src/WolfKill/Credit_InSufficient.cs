/*
 * Plain data: current and minimum credit score, cost type and price.
 */
namespace WolfKill
{
    public class Credit_InSufficient
    {
        public int currentScore;
        public int minBuyCreditScore;
        public int costType;
        public int price;
    }
}
