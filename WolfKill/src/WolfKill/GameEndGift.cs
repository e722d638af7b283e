/*
 * Data for the first-win gift shown in a game: GameEndGiftInfo keeps server fields as strings plus
 * endTimespan, the Unix-seconds deadline derived from countDown, and GameEndGift pairs one with
 * game, app and package-type values.
 */
using UnityEngine;
namespace WolfKill
{
    // 游戏中 用来弹出首胜礼包的数据
    public class GameEndGiftInfo
    {

        public string configId;
        public string rewardName;
        public string level;
        public string sort;
        public string packageId;
        public string templateId;
        public string platform;
        public string countDown;
        public long endTimespan;
        public string showType;
    }

    public class GameEndGift
    {
        public string gameId;
        public int appId;
        public int packageType;
        public GameEndGiftInfo giftInfo;
    }
}
