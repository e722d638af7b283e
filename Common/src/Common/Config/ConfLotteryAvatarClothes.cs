/*
 * Turns each row of the conf_LotteryAvatarClothes table into a ConfLotteryAvatarClothes record and
 * offers static lookups over that table. Every static accessor hands ConfigHelper three things:
 * EDataTableType.Const, confName and Create. ConfigHelper runs the lookup and calls Create for
 * each row it turns into an object. Create reads columns only by position, so the table's column
 * order and the constructor's argument order must stay in step.
 */
using SqliteDriver;
using System.Collections.Generic;

namespace Common.Config
{
    /// <summary>
    /// All sixteen fields are readonly and are set only by the full constructor, so none can be
    /// reassigned after Create builds the instance. The elements of the rewardPoolID array can
    /// still be written.
    /// </summary>
    public class ConfLotteryAvatarClothes 
    {
        /// <summary>id</summary>
		public readonly int sn;

        /// <summary>岗位</summary>
        public readonly int positionID;

        /// <summary>奖励名称</summary>
        public readonly string rewardName;

        /// <summary>品质</summary>
        public readonly int qualityLevel;

        /// <summary>性别</summary>
        public readonly int gender;

        /// <summary>奖励类型</summary>
        public readonly string rewardType;

        /// <summary>备注</summary>
        public readonly string comment;

        /// <summary>所属系列</summary>
        public readonly int[] rewardPoolID;

        /// <summary>奖池总数量</summary>
        public readonly int rewardPoolTotalAmount;

        /// <summary>固定价格</summary>
        public readonly float realPrice;

        /// <summary>连招</summary>
        public readonly int combo;

        /// <summary>试穿请求</summary>
        public readonly int tryOnRequest;

        /// <summary>中奖奖励</summary>
        public readonly int bonusReward;

        /// <summary>中奖几率</summary>
        public readonly float rewardPercentage;

        /// <summary>草稿</summary>
        public readonly string draft;

        /// <summary>奖励图片</summary>
        public readonly string rewardIconID;

        /// <summary>
        /// Leaves every field at its default value: zero for the numbers and null for the strings
        /// and the array.
        /// </summary>
        public ConfLotteryAvatarClothes()
        {
        }

        /// <summary>
        /// Stores each argument as given. rewardPoolID keeps the caller's array reference rather
        /// than a copy, so a later change to that array shows through this record.
        /// </summary>
        public ConfLotteryAvatarClothes(int sn, int positionID, string rewardName, int qualityLevel, int gender, string rewardType, string comment, int[] rewardPoolID, int rewardPoolTotalAmount, float realPrice, int combo, int tryOnRequest, int bonusReward, float rewardPercentage, string draft, string rewardIconID)
        {

            this.sn = sn;
            this.positionID = positionID;
            this.rewardName = rewardName;
            this.qualityLevel = qualityLevel;
            this.gender = gender;
            this.rewardType = rewardType;
            this.comment = comment;
            this.rewardPoolID = rewardPoolID;
            this.rewardPoolTotalAmount = rewardPoolTotalAmount;
            this.realPrice = realPrice;
            this.combo = combo;
            this.tryOnRequest = tryOnRequest;
            this.bonusReward = bonusReward;
            this.rewardPercentage = rewardPercentage;
            this.draft = draft;
            this.rewardIconID = rewardIconID;
        }

		/// <summary>
		/// Returns whether the lookup succeeded and hands the row out through config. Callers can
		/// branch on the bool instead of inspecting the result object.
		/// </summary>
		public static bool GetConfig(int id, out ConfLotteryAvatarClothes config)
		{
			return ConfigHelper<ConfLotteryAvatarClothes>.GetConfig(EDataTableType.Const, id, confName, Create, out config );
		}

		public static ConfLotteryAvatarClothes Get(int id)
		{
			return ConfigHelper<ConfLotteryAvatarClothes>.Get(EDataTableType.Const, id, confName, Create );
		}

		public static void ForEach(System.Action<ConfLotteryAvatarClothes> action)
		{
			ConfigHelper<ConfLotteryAvatarClothes>.ForEach(EDataTableType.Const, action, confName, Create );
		}

		/// <summary>
		/// 通过条件来查找配置，会用配置表里的值替换条件里的关键字
		/// 例如，配置表ConfA有一个属性num,那么condition为ConfA.num在具体配置的num为1时
		/// 条件就会替换为1，进而通过该条件来查找ConfA下所有num>1的配置．只能给基础数据类型
		/// 或者能转为基础数据类型的属性获取配置
		/// </summary>
		public static bool GetConfigByCondition(string condition, out List<ConfLotteryAvatarClothes> res)
		{
			return ConfigHelper<ConfLotteryAvatarClothes>.GetConfigByCondition(EDataTableType.Const, confName, condition, Create, out res );
		}

		public static bool GetConfigByCondition(string condition, out ConfLotteryAvatarClothes res)
		{
			return ConfigHelper<ConfLotteryAvatarClothes>.GetConfigByCondition(EDataTableType.Const, confName, condition,  Create, out res );
		}


        /// <summary>
        /// Because the property is expression-bodied, each read calls GetArrayList again with the
        /// same table name and factory.
        /// </summary>
        public static List<ConfLotteryAvatarClothes> array => ConfigHelper<ConfLotteryAvatarClothes>.GetArrayList(EDataTableType.Const, confName, Create );

        /// <summary>
        /// Columns are read by fixed index, from sn at column 0 to rewardIconID at column 15.
        /// rewardPoolID is read from column 7 through SqliteUtil.GetArrayData, and the next scalar
        /// comes from column 8, so the whole array sits in one column. Inserting a column in the
        /// table shifts every later index here.
        /// </summary>
        public static ConfLotteryAvatarClothes  Create(DataTable reader)
		{
			int sn =  reader.GetInt32(0);
			int positionID =  reader.GetInt32(1);
			string rewardName =  reader.GetString(2);
			int qualityLevel =  reader.GetInt32(3);
			int gender =  reader.GetInt32(4);
			string rewardType =  reader.GetString(5);
			string comment =  reader.GetString(6);
			int[] rewardPoolID =  SqliteUtil.GetArrayData<int>(reader, 7, 11);
			int rewardPoolTotalAmount =  reader.GetInt32(8);
			float realPrice =  reader.GetFloat(9);
			int combo =  reader.GetInt32(10);
			int tryOnRequest =  reader.GetInt32(11);
			int bonusReward =  reader.GetInt32(12);
			float rewardPercentage =  reader.GetFloat(13);
			string draft =  reader.GetString(14);
			string rewardIconID =  reader.GetString(15);
			ConfLotteryAvatarClothes confLotteryAvatarClothes = new ConfLotteryAvatarClothes(sn, positionID, rewardName, qualityLevel, gender, rewardType, comment, rewardPoolID, rewardPoolTotalAmount, realPrice, combo, tryOnRequest, bonusReward, rewardPercentage, draft, rewardIconID);
			return confLotteryAvatarClothes;
		}
	

		/// <summary>
		/// This field is not readonly, and every accessor reads it at call time. Assigning a new
		/// value points all of them at a different table.
		/// </summary>
		public static string confName = "conf_LotteryAvatarClothes";

    }

}
